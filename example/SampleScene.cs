/*
 * Creates every object of SampleScene; each GameObject constructor adds itself to the scene list,
 * and script fields are filled right after AddComponent. SceneManager.LoadScene calls Build and
 * only then starts new scripts, so every field assigned here is in place before any Start runs.
 * The order of AddComponent calls fixes the indices GetComponents returns, which the tests use to
 * pick audio sources.
 */
using UnityEngine;

// What the scene file holds in Unity: the objects of SampleScene, their components and the scripts' fields.
public static class SampleScene
{
    public static void Build()
    {
        // It is tagged MainCamera so that Camera.main finds it; at z = -10 it looks along +Z
        // toward the scene.
        Make("Main Camera", "MainCamera", new Vector3(0, 1, -10)).AddComponent<Camera>();

        var slug = Make("slug");
        slug.AddComponent<Animator>();
        slug.AddComponent<CharacterController>();
        slug.AddComponent<Rigidbody>();
        slug.AddComponent<Collider>();
        for (var i = 0; i < 4; i++) // walk, berry, death, sparkles
            slug.AddComponent<AudioSource>();
        slug.AddComponent<slugMovement>();

        var conn = Make("connections");
        conn.AddComponent<Animator>();
        // connections is given a reference to slug, and its own Animator carries the flags the
        // tests check alongside slug's.
        conn.AddComponent<connections>().slug = slug;

        foreach (var name in new[] { "moss", "moss1", "moss2", "moss3" })
        {
            var floor = Make(name);
            floor.AddComponent<Collider>();
            floor.AddComponent<moss>();
        }
        // front and back sit half a unit either side of the origin; only back gets a tag,
        // "backend".
        Make("front", position: new Vector3(0.5f, 0, 0)).AddComponent<Collider>();
        Make("back", "backend", new Vector3(-0.5f, 0, 0)).AddComponent<Collider>();
        // Three berries are placed at x = 2, 4, 6 and z = 2, all tagged berry; i starts at 1 to
        // match the names.
        for (var i = 1; i <= 3; i++)
            Make("berry" + i, "berry", new Vector3(2 * i, 0, 2)).AddComponent<Collider>();
        // It lies far below the play area, at y = -20.
        Make("worldFloor", "worldFloor", new Vector3(0, -20, 0)).AddComponent<Collider>();
        // hand is tagged pickUp, and its Transform is the onHand given to both holdables.
        var hand = Make("hand", "pickUp", new Vector3(1, 0.5f, -1));
        hand.AddComponent<Collider>();

        var pebble = Holdable("pebble", new Vector3(-2, 0, 1), "pebble");
        var pebbleScript = pebble.AddComponent<pickup>();
        (pebbleScript.onHand, pebbleScript.slug, pebbleScript.conn) = (hand.transform, slug, conn);
        (pebbleScript.normMat, pebbleScript.changeMat) = (pebble.GetComponent<Renderer>().material, Named("pebbleLit"));

        var wood = Holdable("wood", new Vector3(-3, 0, 1), "bark", "grain");
        var woodScript = wood.AddComponent<woodPickup>();
        (woodScript.onHand, woodScript.slug, woodScript.conn) = (hand.transform, slug, conn);
        (woodScript.mat1, woodScript.mat2) = (wood.GetComponent<Renderer>().materials[0], wood.GetComponent<Renderer>().materials[1]);
        (woodScript.newMat1, woodScript.newMat2) = (Named("barkLit"), Named("grainLit"));

        var sap = Make("sap", position: new Vector3(0, 0, 3));
        sap.AddComponent<Renderer>();
        sap.AddComponent<Collider>();
        sap.AddComponent<sticky>();
        // Both twigs share one spot at z = 4 and differ only by tag.
        foreach (var (name, tag) in new[] { ("twigOne", "pickUpOne"), ("twigTwo", "pickUpTwo") })
        {
            var twig = Make(name, tag, new Vector3(0, 0, 4));
            twig.AddComponent<Rigidbody>();
            twig.AddComponent<Collider>();
        }

        var ui = Make("canvas").AddComponent<uiControls>();
        ui.slug = slug;
        (ui.controls, ui.start, ui.lose, ui.win) = (Screen("controls", false), Screen("start", false), Screen("lose", true), Screen("win", true));

        var lamp = Make("lamp", position: new Vector3(0, 3, 0));
        lamp.AddComponent<Light>();
        // duration is set on the script after AddComponent; both pulsers get 2.
        lamp.AddComponent<lightPulser>().duration = 2;
        var glow = Make("glow", position: new Vector3(0, 2, 0));
        glow.AddComponent<Renderer>().material = Named("glow");
        glow.AddComponent<EmmisionPulser>().duration = 2;

        var antennaTop = Make("antennaTop", position: new Vector3(0.5f, 1.5f, 0));
        var antenna = Make("antenna", position: new Vector3(0.5f, 0.5f, 0));
        antenna.AddComponent<LineRenderer>();
        // The line runs from the antenna itself to antennaTop, which antennaeTops also receives as
        // point.
        var line = antenna.AddComponent<lineScript>();
        (line.origin, line.destination) = (antenna.transform, antennaTop.transform);
        antenna.AddComponent<antennaeTops>().point = antennaTop;
    }

    static GameObject Make(string name, string tag = "Untagged", Vector3 position = default)
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = position;
        return gameObject;
    }

    /// <summary>
    /// Each call makes a new Material, so two materials with the same name are still distinct
    /// objects.
    /// </summary>
    static Material Named(string name) => new Material { name = name };

    // A thing the hand picks up: Rigidbody, Collider, a Renderer with these materials, and the pick and drop sounds.
    static GameObject Holdable(string name, Vector3 position, params string[] materials)
    {
        var gameObject = Make(name, position: position);
        gameObject.AddComponent<Rigidbody>();
        gameObject.AddComponent<Collider>();
        // Materials are made in argument order, so wood's slot 0 is bark and slot 1 is grain.
        gameObject.AddComponent<Renderer>().materials = System.Array.ConvertAll(materials, Named);
        // Two sources are added in this order as index 0 and index 1, which the tests read as the
        // pick-up and drop sounds.
        gameObject.AddComponent<AudioSource>();
        gameObject.AddComponent<AudioSource>();
        return gameObject;
    }

    static GameObject Screen(string name, bool shown)
    {
        var gameObject = Make(name);
        gameObject.AddComponent<Canvas>().enabled = shown;
        return gameObject;
    }
}
