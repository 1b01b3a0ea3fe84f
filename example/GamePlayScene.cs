/*
 * Registers a builder for the GamePlay scene that creates its objects in code and links their
 * public fields the way scene data would. Build adds the sound manager and the start handler,
 * whose two roots come from Menu and Level. Both roots are made inactive, and
 * GameStartHandler.Awake switches on one of them. New and Add create an object under a parent with
 * a chosen active state. Wire fills each public object or component field still null with a new
 * child named after that field. Levels builds each level's object groups, spots and enemies, and
 * returns the array that LevelHandler indexes by level number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the "GamePlay" scene in code, as the editor would lay it out: the main menu, level and
/// robot selection, and the level with the robot, its HUD and the objects of every level.
/// </summary>
public static class GamePlayScene
{
    public static void Register()
    {
        // Build is handed to the engine under the name that Program loads.
        Engine.RegisterScene("GamePlay", Build);
    }

    private static void Build()
    {
        Wire(Add<SoundManager>("sounds", null));
        var start = Add<GameStartHandler>("start", null);
        start.mainMenu = Menu();
        // Whichever of these two roots GameStartHandler.Awake activates decides whether the scene
        // opens on the menu or on a level.
        start.gamePlay = Level();
    }

    private static GameObject New(string name, Transform parent, bool active = true, params Type[] types)
    {
        // The listed types become components at creation; the parent and then the active state are
        // set after.
        var obj = new GameObject(name, types);
        obj.transform.parent = parent;
        obj.SetActive(active);
        return obj;
    }

    private static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return New(name, parent, active, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// The inspector's repeated wiring: each public field still empty gets an object named after it,
    /// under the component's own: an inactive one for a GameObject, an active one with the component
    /// for a component.
    /// </summary>
    private static T Wire<T>(T component) where T : Component
    {
        // Only public instance fields of the static type T are visited, so callers pass the
        // concrete component type.
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Fields the caller already set are kept, so callers assign their own links first and
            // call Wire last, as Menu does with levelSelection before Wire(menu).
            if (field.GetValue(component) != null)
                continue;
            if (field.FieldType == typeof(GameObject))
                field.SetValue(component, New(field.Name, component.transform, false));
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
            {
                // A Transform field gets a bare object, because its own transform is already that
                // component.
                Type[] types = field.FieldType == typeof(Transform) ? new Type[0] : new[] { field.FieldType };
                // The last component found on the fresh, childless object is taken as the field's
                // value, and the object is parented under the component being wired.
                field.SetValue(component, New(field.Name, component.transform, true, types).GetComponentsInChildren<Component>().Last());
            }
        }
        return component;
    }

    private static GameObject Menu()
    {
        var selection = Add<LevelSelectionScript>("levelSelection", null, false);
        selection.levelSelectionCam = New("levelSelectionCam", null, false);
        selection.robotSelection = New("robotSelection", null, false);
        New("playButton", selection.robotSelection.transform);
        selection.simpleLevels = New("simpleLevels", selection.transform);
        selection.levelCards = New("levelCards", selection.simpleLevels.transform).transform;
        // The loop is inclusive, giving 16 cards, levelCard0 to levelCard15, where card 0 is the
        // tutorial at level 0.
        for (int i = 0; i <= GameConstants.TotalLevels; i++)
        {
            Transform card = New("levelCard" + i, selection.levelCards).transform;
            New("lock", card);
            New("lockIcon", card);
        }
        Transform contracts = New("contracts", selection.transform).transform;
        // These war cards are numbered 16 and 17, the two levels above TotalLevels that Levels
        // appends last.
        New("robotWarCard" + (GameConstants.TotalLevels + 1), contracts);
        New("robotWarCard" + (GameConstants.TotalLevels + 2), contracts);
        selection.unlockAllButton = New("unlockAllButton", selection.transform);

        var menu = Add<MainMenuHandler>("mainMenu", null, false);
        menu.levelSelection = selection.gameObject;
        menu.levelSelectionCam = selection.levelSelectionCam;
        // Both links are set before this call, so Wire only fills the menu's remaining empty
        // fields.
        Wire(menu);
        // Wire returns the same LoadingHandler, so the fade amount is set on the wired component.
        Wire(Add<LoadingHandler>("loading", menu.transform)).alphaDecreaseAmount = 0.1f;
        return menu.gameObject;
    }

    private static GameObject Level()
    {
        // One object carries all three scripts, and manager reads the other two from it with
        // GetComponent further down.
        var manager = New("gamePlay", null, false, typeof(GamePlayManager), typeof(LevelHandler), typeof(PersonSwitchingHandler)).GetComponent<GamePlayManager>();
        Transform root = manager.transform;
        GameObject robot = New("robot", root, true, typeof(Collider), typeof(HeroCtrl), typeof(HeroControllerExtension), typeof(HeroCamera), typeof(Animator));
        // DropPerson and FinalSpotHandler react only to colliders tagged Player.
        robot.tag = "Player";
        robot.GetComponent<Collider>().radius = 1;
        // The robot starts 30 units behind the level origin, where the levelStart object sits.
        robot.transform.localPosition = new Vector3(0, 0, -30);
        var cam = Add<ShakeCamera>("playerCam", robot.transform);
        cam.transform.localPosition = new Vector3(0, 3, -8);

        var ui = Add<GpUiManager>("hud", root);
        Transform hud = ui.transform;
        // The order matters below: index 2 is staminaBar and index 4 is timerBar, which receive
        // the two fillers.
        ui.commonControls = new[] { New("joystick", hud, false, typeof(CnControls.SimpleJoystick)), New("flyButton", hud, false), New("staminaBar", hud, false), New("pauseButton", hud, false), New("timerBar", hud, false) };
        ui.staminaFiller = Add<Image>("staminaFiller", ui.commonControls[2].transform);
        ui.timerFiller = Add<Image>("timerFiller", ui.commonControls[4].transform);
        ui.shootingControls = new[] { New("fireButton", hud, false), New("autoAimButton", hud, false), New("rocketButton", hud, false, typeof(Button)) };
        // Index 2 is rocketButton, the only shooting control created with a Button.
        ui.rocketLauncherButton = ui.shootingControls[2].GetComponent<Button>();
        Add<Image>("rocketCooldown", ui.shootingControls[2].transform, false);
        ui.rescueControls = new[] { New("pickUpButton", hud, false) };
        ui.objectiveDialogue = Wire(Add<ObjectiveDialogueHandler>("objectiveDialogue", hud, false)).gameObject;
        ui.pauseDialogue = Add<PauseHandler>("pauseDialogue", hud, false).gameObject;
        ui.levelCompleteDialogue = Add<LevelEndHandler>("levelCompleteDialogue", hud, false).gameObject;
        ui.levelFailDialogue = Add<LevelEndHandler>("levelFailDialogue", hud, false).gameObject;
        ui.tutorialEndDialogue = Add<LevelEndHandler>("tutorialEndDialogue", hud, false).gameObject;
        ui.reasonsOfLevelFail = new[] { New("timeOver", ui.levelFailDialogue.transform, false), New("robotDestroyed", ui.levelFailDialogue.transform, false) };
        ui.warningDialogue = New("warningDialogue", hud, false);
        ui.warningText = Add<Text>("warningText", ui.warningDialogue.transform);
        ui.timeDecreaseAmount = 0.02f;
        ui.staminaIncreaseAmount = 0.05f;
        ui.staminaDecreaseAmount = 0.1f;

        var map = New("map", hud, false, typeof(MapExtension), typeof(bl_MiniMap)).GetComponent<MapExtension>();
        ui.map = map.gameObject;
        map.mapHandlerScript = map.GetComponent<bl_MiniMap>();
        map.playerPosition = robot.transform;
        // The chained assignments put both maximum anchors at (1, 1), and the unzoomed minimum
        // anchor and pivot at (0.75, 0.75).
        map.maxAnchorPointsForUnZoomedMap = map.maxAnchorPointsForZoomedMap = new Vector2(1, 1);
        map.minAnchorPointsForUnZoomedMap = map.pivotPointsForUnZoomedMap = new Vector2(0.75f, 0.75f);
        map.pivotPointsForZoomedMap = new Vector2(0.5f, 0.5f);
        map.mapCamPositionForUnZoomedMap = new Vector3(0, 0, -100);
        map.heightOfUnzoomedMap = 100;
        map.heightOfzoomedMap = 40;
        Wire(map);
        // ui.map was set above, so Wire(ui) keeps it and only creates the fields still empty.
        Wire(ui);

        // The two guns share this one pair of crosshairs.
        GameObject green = New("greenCrossHair", hud, false), red = New("redCrossHair", hud, false);
        MiniGun_FireScript_Handler Gun(string name, bool gunOne)
        {
            var gun = Add<MiniGun_FireScript_Handler>(name, robot.transform, false);
            // gunOne sits at x 0.5 on the robot and the second gun at x -0.5.
            gun.transform.localPosition = new Vector3(gunOne ? 0.5f : -0.5f, 0, 0);
            New("muzzleEnd", gun.transform).transform.localPosition = new Vector3(0, 0, 100);
            gun.miniGun_FrontSideRotator = New("barrels", gun.transform);
            New("muzzleFlash", gun.miniGun_FrontSideRotator.transform, true, typeof(MeshRenderer));
            gun.bulletTracer = New("bulletTracer", gun.transform, true, typeof(ParticleSystem));
            gun.startPosition = gun.transform;
            gun.gunOne = gunOne;
            gun.cam = cam;
            gun.robotObject = gun.ParentTransform = robot.transform;
            gun.greenCrossHair = green;
            gun.redCrossHair = red;
            gun.radius = 50;
            // The mask covers layer 0 plus layer 13 (1 + 8192 = 8193), the layer given to every
            // enemy in Levels.
            gun.searchLayer = 1 | 1 << 13;
            // Wire runs last so the links set above stay, and only the gun's remaining empty
            // fields get children.
            return Wire(gun);
        }
        manager.miniGunFireHandler = Gun("miniGun", true);
        manager.miniGunFireHandler2 = Gun("miniGun2", false);
        manager.rocketLauncherHandler = Add<LauncherMechanics_Handler>("rocketLauncher", robot.transform, false);
        manager.rocketLauncherHandler.homingMissile = New("homingMissile", manager.rocketLauncherHandler.transform, false, typeof(HomingMissile_Launcher));
        // ShowWeaponary activates these in this order: both guns, then the launcher.
        robot.GetComponent<HeroControllerExtension>().weaponary = new[] { manager.miniGunFireHandler.gameObject, manager.miniGunFireHandler2.gameObject, manager.rocketLauncherHandler.gameObject };

        manager.myPlayer = robot;
        manager.playerCam = cam.gameObject;
        manager.gpUiManager = ui;
        manager.personSwitchingHandler = manager.GetComponent<PersonSwitchingHandler>();
        manager.levelHandler = manager.GetComponent<LevelHandler>();
        // Four placeholder textures are made for each part, named robotBody1 to robotBody4 and
        // robotHat1 to robotHat4.
        manager.robotBodyTexture = Enumerable.Range(1, 4).Select(i => new Texture { name = "robotBody" + i }).ToArray();
        manager.robotHatTexture = Enumerable.Range(1, 4).Select(i => new Texture { name = "robotHat" + i }).ToArray();
        manager.robotBody = new Material { name = "robotBody" };
        manager.robotHat = new Material { name = "robotHat" };
        manager.robotDeathScene = New("robotDeathScene", root, false);
        manager.flareParticles = New("flareParticles", manager.robotDeathScene.transform);
        Wire(manager);
        // personInHand belongs to the PersonSwitchingHandler, which Wire(manager) does not reach,
        // so it is set by hand.
        manager.personSwitchingHandler.personInHand = New("personInHand", robot.transform, false);
        // switching is passed on so Levels can fill its waitingPersons with every person it
        // creates.
        manager.levelHandler.levels = Levels(root, robot.transform, manager.personSwitchingHandler);
        return manager.gameObject;
    }

    /// <summary>
    /// Level data for every level a card can start: the tutorial, five kinds of level repeating up to
    /// TotalLevels, and two robot-war levels.
    /// </summary>
    private static LevelHandler.Level[] Levels(Transform root, Transform robot, PersonSwitchingHandler switching)
    {
        // Every level shares this one start position at the root's origin.
        Transform start = New("levelStart", root).transform;
        var persons = new List<GameObject>();
        // Groups start inactive; LevelHandler.Start activates only the current level's group.
        GameObject Group(string name) => New(name, root, false);
        Transform Spot<T>(string name, GameObject group, float x, float z, bool person = false)
        {
            // Each spot is a trigger of radius 2 at (x, 0, z) in its group, and with person set it
            // gets a child "person" recorded in persons.
            GameObject spot = New(name, group.transform, true, typeof(Collider), typeof(T));
            spot.transform.localPosition = new Vector3(x, 0, z);
            spot.GetComponent<Collider>().isTrigger = true;
            spot.GetComponent<Collider>().radius = 2;
            if (person)
                persons.Add(New("person", spot.transform));
            return spot.transform;
        }
        void Enemies(GameObject group, params float[] distances)
        {
            foreach (float z in distances)
            {
                GameObject enemy = New("enemy", group.transform, true, typeof(Collider), typeof(CharacterDamage), typeof(NPCAttack));
                enemy.tag = "Enemy";
                // Layer 13 is the layer both the guns' searchLayer and the launcher's mask look
                // for.
                enemy.layer = 13;
                enemy.transform.localPosition = new Vector3(0, 0, z);
                enemy.GetComponent<Collider>().radius = 1;
                enemy.GetComponent<NPCAttack>().player = robot;
                New("aimPoint", enemy.transform);
            }
        }
        LevelHandler.Level Make(string objective, int type, GameObject group, int enemies = 0, Transform pickUp = null, bool cutscene = false)
        {
            // Every level gets the same start; pickUp stays null where a level has no pick-up.
            return new LevelHandler.Level { objective = objective, levelType = type, enemiesToKill = enemies, startPosition = start, pickUpPosition = pickUp, levelObjects = group, hasCutscene = cutscene };
        }

        GameObject tutorial = Group("tutorialLevel");
        Spot<TutorialHandler>("tutorialEnd", tutorial, 0, 20);

        GameObject shooting = Group("shootingLevel");
        Enemies(shooting, 25, 40, 55);

        GameObject rescue = Group("rescueLevel");
        Transform rescuePickUp = Spot<PickUpHandler>("pickUpSpot", rescue, 0, 20, true);
        Spot<FinalSpotHandler>("hospital", rescue, 20, 20);

        GameObject personHit = Group("personHitLevel");
        var cutscene = Add<PersonHitHandler>("personHitCutscene", personHit.transform);
        cutscene.walkingPerson = New("walkingPerson", personHit.transform, true, typeof(SWS.splineMove), typeof(Animator));
        cutscene.walkingPerson.transform.localPosition = new Vector3(-10, 0, 20);
        cutscene.walkingPerson.GetComponent<SWS.splineMove>().waypoints = new[] { new Vector3(0, 0, 20) };
        cutscene.walkingPerson.GetComponent<SWS.splineMove>().speed = 5;
        cutscene.wheelAnims = new[] { Add<Animation>("speedingCar", personHit.transform) };
        cutscene.walkingDelay = 1;
        cutscene.hitDelay = 2;
        cutscene.pickingSpot = Spot<PickUpHandler>("pickUpSpot", personHit, 0, 20).gameObject;
        // The picking spot starts inactive, yet it is still this level's pickUpPosition below.
        cutscene.pickingSpot.SetActive(false);
        cutscene.realInjuredPerson = New("injuredPerson", cutscene.pickingSpot.transform);
        persons.Add(cutscene.realInjuredPerson);
        cutscene.cutSceneCam = New("cutSceneCam", personHit.transform);
        Wire(cutscene);
        Spot<FinalSpotHandler>("hospital", personHit, 20, 20);

        GameObject trios = Group("triosLevel");
        var triosHandler = trios.AddComponent<TriosLevelHandler>();
        // The second slot stays null until its spot exists, so the drop spot is created between
        // the two pick-up spots.
        triosHandler.pickUpPositions = new[] { Spot<PickUpHandler>("pickUpSpot", trios, 0, 20, true), null };
        Spot<DropPerson>("dropSpot", trios, 20, 20);
        triosHandler.pickUpPositions[1] = Spot<PickUpHandler>("pickUpSpot2", trios, 20, 40, true);
        Spot<FinalSpotHandler>("hospital", trios, 40, 40);

        GameObject dual = Group("dualLevel");
        Enemies(dual, 25, 40);
        GameObject wall = New("wall", dual.transform, true, typeof(Collider));
        wall.tag = "Envirenment";
        // The wall stands at z 12, between the start and the first enemy at z 25.
        wall.transform.localPosition = new Vector3(0, 0, 12);
        wall.GetComponent<Collider>().radius = 1;
        Transform dualPickUp = Spot<PickUpHandler>("pickUpSpot", dual, -20, 0, true);
        Spot<FinalSpotHandler>("hospital", dual, -20, 20);

        GameObject robotWar = Group("robotWarLevel");
        Enemies(robotWar, 25, 30, 35, 40);
        // persons holds, in build order, the rescue person, the injured person, the two trios
        // persons and the dual-level person.
        switching.waitingPersons = persons.ToArray();

        // The tutorial is levels[0], matching level 0 and card 0.
        var levels = new List<LevelHandler.Level> { Make("Fly to the marked spot.", 1, tutorial) };
        for (int i = 1; i <= GameConstants.TotalLevels; i++)
        {
            // Level i takes kind (i - 1) % 5: level 1 is shooting, 5 is dual, 6 is shooting again,
            // and 15 gives 14 % 5 = 4, dual.
            levels.Add(new[]
            {
                Make("Kill all 3 criminals.", 1, shooting, 3),
                Make("Take the person to the hospital.", 2, rescue, 0, rescuePickUp),
                Make("Take the injured person to the hospital.", 2, personHit, 0, cutscene.pickingSpot.transform, true),
                Make("Drop the first person at the shelter, then take the second to the hospital.", 2, trios, 0, triosHandler.pickUpPositions[0]),
                Make("Kill both criminals and take the person to the hospital.", 3, dual, 2, dualPickUp),
            }[(i - 1) % 5]);
        }
        // Levels 16 and 17 share the robotWar group and the same data, making 18 entries for cards
        // 0 to 17.
        levels.Add(Make("Destroy the enemy robots.", 1, robotWar, 2));
        levels.Add(Make("Destroy the enemy robots.", 1, robotWar, 2));
        return levels.ToArray();
    }
}
