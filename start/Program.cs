// The host's part: does what Unity does at launch (the Launch scene's root objects), then runs frames.
// Usage: start [--server http://127.0.0.1:PORT/]; typed commands (windows, show PATH, click PATH,
// type PATH TEXT, wait N, quit) on standard input, answers on standard output.
// As Unity does with a scene, scripts of the game are found by class name and their serialized
// fields set by name.
using System;
using System.Reflection;
using UnityEngine;

namespace Start
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string server = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--server") server = args[i + 1];
            }
            if (Launch(server) == null)
                return 1;
            System.Diagnostics.Stopwatch frame = System.Diagnostics.Stopwatch.StartNew();
            while (!EngineLoop.QuitRequested)
            {
                frame.Restart();
                EngineLoop.Frame();
                // typed lines and `wait N` run at once; idle, a frame lasts its FrameDelta of the clock, as in Unity
                int rest = UICamera.inputIdle ? (int)(EngineLoop.FrameDelta * 1000 - frame.ElapsedMilliseconds) : 2;
                System.Threading.Thread.Sleep(Math.Max(rest, 0));
            }
            return 0;
        }

        /// <summary>
        /// Loads the Launch scene: the root object with UIRoot, LogManager, NotifyManager, EnergyTick, BiographyPointTick, GameDefines and GRoot, its UI camera, the window
        /// root with the window groups, the event mask, the effect root and the FPS label. GRoot is
        /// added while the root is inactive and its fields are set before it wakes, as a scene's
        /// serialized fields are (its currency, m_UseCurrency, the recharge prices': cny). server, when given, is the URL of the game server's HTTP link.
        /// </summary>
        public static Component Launch(string server)
        {
            Type groot = GameType("GRoot");
            if (groot == null)
            {
                Console.Error.WriteLine("GRoot is not in the build (see src/LeftOut.props)");
                return null;
            }
            if (server != null)
                GameType("GConfig").GetField("httpServerIP").SetValue(null, server);

            EngineLoop.LevelBuilder = BuildLevel;
            Application.LoadLevel("Launch");
            EngineLoop.Frame();

            GameObject root = new GameObject("UI_Root");
            root.SetActive(false);
            root.layer = LayerMask.NameToLayer("UI");
            root.AddComponent<UIRoot>();
            root.AddComponent(GameType("LogManager"));
            root.AddComponent(GameType("NotifyManager"));
            root.AddComponent(GameType("EnergyTick"));
            root.AddComponent(GameType("BiographyPointTick"));
            root.AddComponent(GameType("GameDefines"));

            GameObject cam = Child(root, "Camera");
            cam.AddComponent<Camera>();
            cam.AddComponent<UICamera>();

            GameObject winRoot = Child(root, "WinRoot");
            Child(winRoot, "CT").AddComponent<iTweenEvent>();
            Child(winRoot, "CT1");
            Child(winRoot, "CT2");
            Child(winRoot, "HeadRoot");
            Child(winRoot, "UIHeadRoot");

            Child(root, "EventMask").AddComponent(GameType("EventMsk"));
            Child(root, "GEffect");
            UILabel fps = Child(Child(Child(root, "FPSPanel"), "FPS"), "Label").AddComponent<UILabel>();

            Component main = root.AddComponent(groot);
            groot.GetField("WinRoot").SetValue(main, winRoot);
            groot.GetField("m_label_fps").SetValue(main, fps);
            groot.GetField("m_UseCurrency").SetValue(main, Enum.ToObject(groot.GetField("m_UseCurrency").FieldType, 1));
            root.SetActive(true);
            return main;
        }

        /// <summary>
        /// The root objects of a level that code finds by name. Battle: the scene's battle
        /// controller and its slash system, its camera and light, and the round's stand (its RefTransform, camera
        /// points, spawn and show points) that NormalBattleCtrl.InitStage finds as "Round 1".
        /// </summary>
        static void BuildLevel(string level)
        {
            // the arena's levels (Battle_JingJiChang...) are battles run by the PVP controller
            if (level != "Battle" && !level.StartsWith("Battle_JingJiChang") && level != "SocWorldBoss")
                return;
            GameObject cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            new GameObject("Directional light").AddComponent<Light>();
            if (level == "SocWorldBoss")
            {
                BuildBossLevel();
                return;
            }
            GameObject round = new GameObject("Round 1");
            round.SetActive(false);
            Child(round, "Round ID").AddComponent<TextMesh>();
            GameType("RefTransform").GetField("m_roundId").SetValue(round.AddComponent(GameType("RefTransform")), 1);
            round.SetActive(true);
            Child(round, "Camera Show");
            Child(round, "Camera Fight");
            Child(round, "SpawnPoint");
            Child(Child(round, "ShowPoint"), "Camera");
            GameObject scene = new GameObject("BattleScene");
            scene.SetActive(false);
            Component ctrl = scene.AddComponent(GameType(level == "Battle" ? "NormalBattleCtrl" : "PVPArenaBattleCtrl"));
            scene.AddComponent(GameType("BeheadSystem"));
            GameType("BattleSceneManager").GetField("m_scene_root").SetValue(ctrl, scene);
            if (level != "Battle")
            {
                // the arena's two sides' roots, where its controller puts each side's fighters
                System.Type pvp = ctrl.GetType();
                pvp.GetField("m_friends_object").SetValue(ctrl, Child(scene, "Friends").transform);
                pvp.GetField("m_enemies_object").SetValue(ctrl, Child(scene, "Enemies").transform);
                // its opening camera work (off until the controller hands it the camera): the arena's
                // intro effect (TableEffect 401062), then the fight
                Behaviour anim = (Behaviour)scene.AddComponent(GameType("ArenaCameraAnim"));
                anim.enabled = false;
                GameType("ArenaCameraAnim").GetField("effectId").SetValue(anim, 401062);
                // the camera's moves at the last death, from where it stands to the target, straight
                pvp.GetField("m_camera_speed_curve").SetValue(ctrl, AnimationCurve.Linear(0, 0, 1, 1));
                pvp.GetField("m_camera_move_curve").SetValue(ctrl, AnimationCurve.Linear(0, 0, 1, 1));
            }
            scene.SetActive(true);
        }

        /// <summary>
        /// The guild boss's level (the SocWorldBoss row's scene): its controller SocialBossBattleCtrl with the
        /// boss's stand, the map point its model is put at, and the fighters' places (where they come in and
        /// where they fight), three of each.
        /// </summary>
        static void BuildBossLevel()
        {
            GameObject scene = new GameObject("BattleScene");
            scene.SetActive(false);
            Component ctrl = scene.AddComponent(GameType("SocialBossBattleCtrl"));
            GameType("BattleSceneManager").GetField("m_scene_root").SetValue(ctrl, scene);
            Type type = ctrl.GetType();
            type.GetField("Boss").SetValue(ctrl, Child(scene, "Boss").transform);
            type.GetField("MapPosition").SetValue(ctrl, Child(scene, "MapPosition").transform);
            foreach (string places in new[] { "FightPositions", "RandomPositions" })
            {
                GameObject root = Child(scene, places);
                Transform[] points = new Transform[3];
                for (int i = 0; i < points.Length; i++)
                    points[i] = Child(root, places + i).transform;
                type.GetField(places).SetValue(ctrl, points);
            }
            scene.SetActive(true);
        }

        static Type GameType(string name)
        {
            return Type.GetType(name + ", Program");
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            go.layer = parent.layer;
            return go;
        }
    }
}
