// The three scenes, built as an editor would have laid them out: the objects that the scripts look up, the
// components on them and the values set in the inspector. No art: an object is its name, components and box.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Scene 0, 1 or 2, with the score server's address set where the game asks for it.</summary>
    public static void Build(int scene, string server)
    {
        if (scene == 0) NameEntry(server);
        else if (scene == 1) Menu(server);
        else Round();
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject UI(string name, GameObject parent, string text = null)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent?.transform;
        if (text != null) go.AddComponent<Text>().text = text;
        return go;
    }

    static T With<T>(this GameObject go) where T : Component => go.AddComponent<T>();

    static Collider Box(GameObject go, float x, float y, float z)
    {
        var box = go.With<Collider>();
        box.size = new Vector3(x, y, z);
        return box;
    }

    static void NameEntry(string server)
    {
        var master = Obj("MASTER");
        master.With<InternetAccess>();
        master.With<UserNameHelper>();
        master.With<IOprovider>().ServerAddress = server;
        master.With<StartEnterUserName>();
        var canvas = UI("Canvas", null);
        UI("Panel", canvas).With<Animator>();
        UI("userNameText", canvas, "");
        UI("debug", canvas, "");
        UI("inputCursor", canvas);
        var field = UI("InputField", canvas);
        field.With<InputField>();
        field.With<UserNameInputHelper>();
        UI("welcomeText", UI("welcomeImg", canvas), "Welcome, {0}!");
        var error = UI("ErrorMsg", canvas);
        error.With<RewriteUserName>();
        UI("ErrorMessage", error, "");
        UI("YouAreOffline", canvas, "You are offline");
        UI("LoadingImg", canvas);
    }

    static void Menu(string server)
    {
        var record = UI("RankRecord", null);
        record.tag = "RankedRecordz";
        UI("RankNr", record, "");
        UI("Name", record, "");
        UI("Result", record, "");
        Engine.Prefab(record);

        var canvas = UI("Canvas", null);
        var main = UI("MainPanel", canvas);
        UI("BestScoreTb", main, "");
        UI("SoundOnBtn", main);
        UI("SoundOffBtn", main);
        var rank = UI("RankPanel", canvas);
        rank.With<RankedLoader>().ServerAddress = server;
        UI("ShareRankBtn", rank);
        UI("YouAreOffline", rank, "You are offline");
        UI("AlreadyCommited", rank, "This score is already shared");
        UI("TutorialPanel", canvas, "Tap the left or right half to steer; stay awake");
        UI("AboutMePanel", canvas, "About me");
        UI("LoadingImg", canvas);
        // Built after the canvas, so RankedLoader.Start runs before menuMASTER.Start hides the rank panel.
        var master = Obj("MASTER");
        master.With<menuMASTER>();
        master.With<BuildRankView>().RankRecord = record;
        Obj("kamaz").With<Animator>();
        var camera = Obj("Main Camera", null, 0, 5, -10);
        camera.With<Camera>();
        camera.With<Animator>();
        Obj("ButtonClick").With<AudioSource>();
    }

    static void Round()
    {
        var pickup = Engine.Prefab(Obj("PickedCoke"));
        var soda = Obj("SodaBark");
        soda.With<SpawnSoda>().pickedCokeAnim = pickup;
        Box(soda, 1, 2, 1);
        Engine.Prefab(soda);
        var bus = Obj("KendoBus");
        bus.With<RandomCar>().movment = 5;
        Engine.Prefab(bus);

        var master = Obj("MASTER");
        master.With<MASTER>().CaptureInputs = false;
        master.With<EyeSimulation>();
        var activator = master.With<RandomActivator>();
        activator.SodaBark = soda;
        activator.KendoBus = bus;
        activator.japanesetreeApearsChance = 3;
        activator.policeCarChance = 3;
        master.With<InputManager>();
        master.With<StartGame>();
        master.With<TutorialArrowsShow>();
        master.With<LoadGoogleAdd>();

        var camera = Obj("Main Camera", null, 0, 5, -10);
        camera.With<Camera>();
        camera.With<CameraFade>();
        camera.With<CameraFollow>();
        var intro = Obj("StartUpCamera", null, -6, 3, 8);
        intro.With<Camera>();
        intro.With<StartUpCamera>();

        // The truck's own y axis points along the road (world z), so Translate(0, 1, 0) drives it forward.
        var truck = Obj("kamaz", null, 0, 1, 0);
        truck.transform.rotation = Quaternion.Euler(90, 0, 0);
        truck.With<AudioSource>();
        Box(truck, 2, 2, 5);
        var car = truck.With<CarScript>();
        car.speed = 15;
        car.floatSpeed = 30;
        truck.With<CarRotationHelper>().RotationSpeed = 40;
        var wheel = Obj("SteeringWheel");
        wheel.With<SteeringWheel>();
        wheel.With<Animator>();

        // Two street pieces of 50 along z, each with a selector near its start, danger strips at the
        // road's edges and lethal ground beyond them. Street1 carries the trees and police cars that
        // ResetObjects(2) resets, Street2 those of ResetObjects(1).
        for (var i = 1; i <= 2; i++)
        {
            var street = Obj("Street" + i, null, 0, 0, (i - 1) * 50);
            Box(Obj("GroundGenSelectors", street, 0, 0, 5), 20, 10, 1);
            foreach (var side in new[] { -1, 1 })
            {
                Box(Obj("Danger", street, side * 4.5f, 0, 25, "Danger"), 1, 10, 50);
                Box(Obj("LethalZone", street, side * 7, 0, 25, "LethalZone"), 4, 10, 50);
            }
        }
        var street1 = GameObject.Find("Street1");
        Obj("JapaneseMaple1", street1, -9, 0, 15);
        Obj("JapaneseMaple2", street1, 9, 0, 35);
        var police1 = Obj("police_car1", street1, -8, 0, 25);
        police1.With<PoliceLights>();
        Obj("policeLights1", police1);
        Obj("policeLights2", police1);
        var police2 = Obj("police_car2", street1, 8, 0, 10);
        police2.With<PoliceCarLights>();
        for (var i = 0; i < 4; i++) Obj("light" + i, police2, 0, 0, 0, "policelights");
        var street2 = GameObject.Find("Street2");
        Obj("JapaneseMaple3", street2, -9, 0, 20);
        Obj("JapaneseMaple4", street2, 9, 0, 40);

        Obj("PartialKaboom");
        Obj("EndGameKaboom").With<AudioSource>().mute = true;
        Obj("ButtonClick").With<AudioSource>();
        Obj("StartGameDriveAudio").With<AudioSource>().mute = true;

        var canvas = UI("Canvas", null);
        UI("Panel", canvas).With<Image>().color = new Color(1, 0, 0, 0.3f);
        var start = UI("StartPanel", canvas, "Tap to start");
        foreach (var name in new[] { "ArrowLeft", "PointerLeft", "LeftFinger", "ArrowRight", "PointerRight", "RightFinger" })
            UI(name, start);
        var end = UI("EndScenePanel", canvas);
        UI("EndGameScoreTime", end, "").With<Animator>();
        for (var i = 1; i <= 5; i++) UI("Start" + i, end);
        UI("PausePanel", canvas, "Paused");
        UI("Psycho", canvas);
        var fps = UI("FPS", canvas);
        fps.With<GUIText>();
        fps.With<FpsScript>();
    }
}
