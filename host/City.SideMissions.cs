// The side missions. The mission hub with its countdown and the fan-out of its states, the
// quest givers with their offer panel and the arrow to a ready one, the task panel, the result
// pop-ups, the checkpoint arrows, the car-steal delivery point, the courier courses and the race
// with its start grids and tracks.
using System;
using SOLTAZO;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void CitySideMissions()
    {
        // GameObject.Find matches by name and only finds active objects. The scene must already
        // hold an active "Canvas", because the results, the givers, the checkpoint arrows and the
        // race screen are all built under it.
        GameObject canvas = GameObject.Find("Canvas");

        // Mission control, the time controller, the change delegate and the events wrapper share
        // one object, so any GetComponent among them finds the others there. Analytics sits on a
        // child of that object instead.
        var hub = new GameObject("SOLTAZOMissionControl");
        hub.AddComponent<SOLTAZOMissionControl>();
        hub.AddComponent<SOLTAZOTimeController>();
        hub.AddComponent<SOLTAZOChangeDelegate>();
        hub.AddComponent<SOLTAZOEventsWrapper>();
        Child("SOLTAZOAnalytics", hub).AddComponent<SOLTAZOAnalytics>();

        var icons = new GameObject("IconsData").AddComponent<IconsData>();
        // Enum.GetNames returns the names in order of their values, so Icons[i] lines up with the
        // enum's i-th value. An enum with names A and B would get sprites "MissionA" and
        // "MissionB".
        icons.Icons = Array.ConvertAll(Enum.GetNames(typeof(SOLTAZOIconMission)), n => new Sprite { name = "Mission" + n });

        SideMissionResults(canvas);
        QuestGivers(canvas);
        // TasksPanel looks up "RightPanel" and calls GetComponent on the result. If no active
        // object has that name, the call gets null and throws.
        TasksPanel();

        var arrows = Child("CheckPointArrows", canvas);
        // Adding a RectTransform replaces the plain Transform, which makes this a UI object. The
        // pool uses it as the parent of the arrows it hands out.
        var arrowsRect = arrows.AddComponent<RectTransform>();
        var pool = arrows.AddComponent<MiniPullCheckArrow>();
        Set(pool, "ParentArrows", arrowsRect);
        // The template registered under "UI/CheckPointArrow" is only a RectTransform and an Image.
        // The CheckPointArrow itself lives beside the pool, holding a reference to it.
        var arrowPrefab = new GameObject("CheckPointArrow");
        arrowPrefab.AddComponent<RectTransform>();
        arrowPrefab.AddComponent<Image>();
        Resources.Register("UI/CheckPointArrow", arrowPrefab);
        var arrow = arrows.AddComponent<CheckPointArrow>();
        Set(arrow, "pool", pool);
        // Find looks up the object by its name "MainCamera", not by tag. It throws if that object
        // is missing or inactive.
        Set(arrow, "cam", GameObject.Find("MainCamera").GetComponent<Camera>());

        // Car steal: child 0 is the delivery point, the others the places where the car appears.
        var steal = new GameObject("WaypointsCars");
        // The order of these calls sets the child order, so the delivery point must be created
        // first. If it moved later, a car place would become child 0.
        CheckPoint("StealDeliveryPoint", steal, new Vector3(-120f, 0f, 80f));
        CheckPoint("StealCarPlace1", steal, new Vector3(60f, 0f, -40f));
        CheckPoint("StealCarPlace2", steal, new Vector3(-50f, 0f, -70f));
        // WaypointsCars is added only after its three children exist. Unity runs Awake as soon as
        // a component is added to an active object, so any Awake already finds all of them.
        steal.AddComponent<WaypointsCars>();

        // Courier: each child a course, each course's children its checkpoints in order.
        var courier = new GameObject("CheckpointsCars");
        // The same variable is reused for the second course. Each CheckPoint call is parented to
        // whichever course was created last, so the points of a course must follow their own Child
        // call.
        var course = Child("CourierCourse1", courier);
        CheckPoint("CourierCourse1Point1", course, new Vector3(30f, 0f, 30f));
        CheckPoint("CourierCourse1Point2", course, new Vector3(130f, 0f, 30f));
        CheckPoint("CourierCourse1Point3", course, new Vector3(130f, 0f, 130f));
        course = Child("CourierCourse2", courier);
        CheckPoint("CourierCourse2Point1", course, new Vector3(-30f, 0f, 30f));
        CheckPoint("CourierCourse2Point2", course, new Vector3(-30f, 0f, 150f));
        CheckPoint("CourierCourse2Point3", course, new Vector3(-150f, 0f, 150f));
        // There are two courses with three points each. Both start near the origin and run in
        // opposite x directions: the first goes to (130, 130), the second to (-150, 150).
        courier.AddComponent<CheckpointsCars>();

        Race(canvas);
    }

    static TriggerZone CheckPoint(string name, GameObject parent, Vector3 position)
    {
        // Setting transform.position places the point in world space whatever its parent. The
        // trigger BoxCollider lets the TriggerZone notice entry without blocking vehicles.
        var point = Child(name, parent);
        point.transform.position = position;
        point.AddComponent<BoxCollider>().isTrigger = true;
        return point.AddComponent<TriggerZone>();
    }

    // The completed, failed and cancelled pop-ups, held by the story-mission keeper.
    static void SideMissionResults(GameObject canvas)
    {
        var results = Child("MissionResults", canvas);
        // The coin and ammo text and image are children of the completed pop-up. The failed pop-up
        // gets only a text, and the cancelled one gets no fields set here.
        var completed = Child("MissionCompleted", results).AddComponent<UIMissionCompletedInfo>();
        completed.RewardCoinsText = Child("MissionCompletedCoins", completed.gameObject).AddComponent<Text>();
        completed.RewardCoinsImage = Child("MissionCompletedCoinsIcon", completed.gameObject).AddComponent<Image>();
        completed.RewardAmmoText = Child("MissionCompletedAmmo", completed.gameObject).AddComponent<Text>();
        completed.RewardAmmoImage = Child("MissionCompletedAmmoIcon", completed.gameObject).AddComponent<Image>();
        var failed = Child("MissionFailed", results).AddComponent<UIMissionFailedInfo>();
        failed.FailedText = Child("MissionFailedText", failed.gameObject).AddComponent<Text>();
        var canceled = Child("MissionCanceled", results).AddComponent<UIMissionCanceledInfo>();
        // ControllerMissionUI sits on the shared results holder and is the one object that reaches
        // all three pop-ups.
        var ui = results.AddComponent<ControllerMissionUI>();
        ui.Completed = completed;
        ui.Failed = failed;
        ui.Canceled = canceled;

        // This is find-or-create, so a keeper already in the scene is reused rather than
        // duplicated. A component it already carries is reused the same way, and only its
        // MissionUI is replaced.
        var keeper = GameObject.Find("MiniKostilMissionController") ?? new GameObject("MiniKostilMissionController");
        (keeper.GetComponent<MiniKostilMissionController>() ?? keeper.AddComponent<MiniKostilMissionController>()).MissionUI = ui;
    }

    // The givers, each with its trigger and missions, their offer panel, and the arrow to a ready one.
    static void QuestGivers(GameObject canvas)
    {
        // Each giver gets an id, a display name, a world position and one or more mission types.
        // Big Joe and Speedy each offer two types. The whole array goes to RailsGiverArrow as its
        // "giversData".
        var givers = new[]
        {
            QuestGiver(1, "Vince", new Vector3(20f, 0f, -10f), SOLTAZOTypeMission.StealingCars),
            QuestGiver(2, "Maria", new Vector3(-20f, 0f, 15f), SOLTAZOTypeMission.Courier),
            QuestGiver(3, "Big Joe", new Vector3(45f, 0f, 60f), SOLTAZOTypeMission.KillingPeople, SOLTAZOTypeMission.Rampage),
            QuestGiver(4, "Ronnie", new Vector3(-70f, 0f, -30f), SOLTAZOTypeMission.Survival),
            QuestGiver(5, "Speedy", new Vector3(90f, 0f, -90f), SOLTAZOTypeMission.AutoRace, SOLTAZOTypeMission.MotoRace)
        };
        Set(new GameObject("RailsGiverArrow").AddComponent<RailsGiverArrow>(), "giversData", givers);

        var offer = Child("QuestGiverUI", canvas);
        var ui = offer.AddComponent<SOLTAZOQuestGiverUI>();
        GameObject panel = Child("QuestGiverPanel", offer);
        // The offer panel starts hidden. Inside it, the "ready" branch holds everything about an
        // available mission and the "wait" branch holds the wait timer and the next mission's
        // icon. The giver's face and the cancel button sit on the panel itself, so they show in
        // both branches.
        panel.SetActive(false);
        GameObject ready = Child("QuestGiverReady", panel);
        GameObject wait = Child("QuestGiverWait", panel);
        Set(ui, "PanelSOLTAZOQuestGiverUI", panel);
        Set(ui, "PanelAvailable", ready);
        Set(ui, "PanelNotAvailable", wait);
        ui.Name = Child("QuestGiverMissionName", ready).AddComponent<Text>();
        ui.Description = Child("QuestGiverDescription", ready).AddComponent<Text>();
        ui.Timer = Child("QuestGiverTime", ready).AddComponent<Text>();
        ui.Count = Child("QuestGiverCount", ready).AddComponent<Text>();
        ui.CurrentFaceQuestGiver = Child("QuestGiverFace", panel).AddComponent<Image>();
        ui.MissionIcon = Child("QuestGiverMissionIcon", ready).AddComponent<Image>();
        ui.MissionIcon1 = Child("QuestGiverMissionIcon1", ready).AddComponent<Image>();
        ui.MissionIcon2 = Child("QuestGiverNextMissionIcon", wait).AddComponent<Image>();
        // The reward texts are a two-slot array, both children of the ready branch.
        ui.RewardText = new[] { Child("QuestGiverReward1", ready).AddComponent<Text>(), Child("QuestGiverReward2", ready).AddComponent<Text>() };
        ui.TimerWait = Child("QuestGiverWaitTime", wait).AddComponent<Text>();
        // Accept lives under the ready branch, so it can only be clicked while a mission is
        // offered. Cancel sits on the panel and works in either state.
        UIButton("QuestGiverAccept", ready).onClick.AddListener(ui.AcceptMission);
        UIButton("QuestGiverCancel", panel).onClick.AddListener(ui.CancelMission);
    }

    static SOLTAZOQuestGiver QuestGiver(int id, string name, Vector3 position, params SOLTAZOTypeMission[] missions)
    {
        var go = new GameObject("QuestGiver" + id);
        go.transform.position = position;
        // The capsule is a trigger, so a giver detects the player walking in rather than blocking
        // them.
        go.AddComponent<CapsuleCollider>().isTrigger = true;
        var giver = go.AddComponent<SOLTAZOQuestGiver>();
        Set(giver, "id", id);
        Set(giver, "giverName", name);
        // The face sprite is named after the display name, including any space: Big Joe gets
        // "FaceBig Joe".
        Set(giver, "face", new Sprite { name = "Face" + name });
        Set(giver, "missionTypes", missions);
        // The view and controller are added after the giver's fields are set, so their Awake
        // already sees the id, name, face and mission types.
        go.AddComponent<SOLTAZO_QG_View>();
        go.AddComponent<SOLTAZO_QG_Controller>();
        return giver;
    }

    // The pause menu's task tab: the current mission with restart and skip, and the task list.
    static void TasksPanel()
    {
        var right = GameObject.Find("RightPanel").GetComponent<RightPanel>();

        var tasks = Child("TasksPanel", right.gameObject);
        GameObject none = Child("TaskNotAvailable", tasks);
        // This placeholder text is fixed and is shown by TasksPanelUI through its
        // NotAvailableMission field.
        none.AddComponent<Text>().text = "No mission";
        var task = Child("MissionTaskPanel", tasks).AddComponent<MissionTaskPanel>();
        task.Name = Child("TaskName", task.gameObject).AddComponent<Text>();
        task.Description = Child("TaskDescription", task.gameObject).AddComponent<Text>();
        task.Giver = Child("TaskGiver", task.gameObject).AddComponent<Text>();
        task.MissionIcon = Child("TaskIcon", task.gameObject).AddComponent<Image>();
        task.PercentProgress = Child("TaskPercent", task.gameObject).AddComponent<Text>();
        task.ProgressCount = Child("TaskProgress", task.gameObject).AddComponent<Slider>();
        // The countdown text and its slider are children of TimerPanel, so hiding that one object
        // hides the whole timer.
        task.TimerPanel = Child("TaskTimerPanel", task.gameObject);
        task.Timer = Child("TaskTimer", task.TimerPanel).AddComponent<Text>();
        task.ProgressTimer = Child("TaskTimerProgress", task.TimerPanel).AddComponent<Slider>();
        task.RewardElements = new[] { Child("TaskReward1", task.gameObject), Child("TaskReward2", task.gameObject) };
        // ConvertAll keeps order, so RewardText[i] is the Text on RewardElements[i].
        task.RewardText = Array.ConvertAll(task.RewardElements, e => e.AddComponent<Text>());
        var panel = tasks.AddComponent<TasksPanelUI>();
        Set(panel, "NotAvailableMission", none);
        panel.MissionTaskPanel = task;
        // Restart goes through the panel, while Skip goes straight to the task panel.
        UIButton("TaskRestart", task.gameObject).onClick.AddListener(panel.ClickRestartButton);
        UIButton("TaskSkip", task.gameObject).onClick.AddListener(task.Skip);
        Child("CurrentTask", tasks).AddComponent<CurrentTaskControl>();

        var list = Child("TasksListPanel", right.gameObject);
        var content = Child("TasksContent", list).AddComponent<RectTransform>();
        var view = Child("TaskView", list);
        view.AddComponent<RectTransform>();
        var cell = view.AddComponent<TasksView>();
        cell.DescriptionText = Child("TaskViewDescription", view).AddComponent<Text>();
        cell.RewardText = Child("TaskViewReward", view).AddComponent<Text>();
        cell.TaskIcon = Child("TaskViewIcon", view).AddComponent<Image>();
        cell.CompleteMark = Child("TaskViewComplete", view);
        // The cell is a template: it is handed to TasksControl as ViewPrefab and made inactive, so
        // the template itself never shows in the list.
        view.SetActive(false);
        var control = list.AddComponent<TasksControl>();
        // UIButton returns the Button, whose GameObject takes the label child.
        control.ChangeModeButtonText = Child("TasksModeButtonText", UIButton("TasksModeButton", list).gameObject).AddComponent<Text>();
        control.ButtonOrderText = Child("TasksOrderButtonText", UIButton("TasksOrderButton", list).gameObject).AddComponent<Text>();
        // The button is found again by name, so "TasksModeButton" and "TasksOrderButton" must be
        // unique among active objects in the scene.
        control.ButtonOrderTransform = GameObject.Find("TasksOrderButton").AddComponent<RectTransform>();
        GameObject.Find("TasksModeButton").GetComponent<Button>().onClick.AddListener(control.ChangeSortMode);
        GameObject.Find("TasksOrderButton").GetComponent<Button>().onClick.AddListener(control.ChangeOrderMode);
        control.TasksNumberText = Child("TasksNumber", list).AddComponent<Text>();
        control.TasksModeText = Child("TasksMode", list).AddComponent<Text>();
        control.ContentTransform = content;
        control.ViewPrefab = view;
        // These are four quest icons in a fixed order, plus a default icon.
        control.QuestIcons = new[] { new Sprite { name = "QuestKiller" }, new Sprite { name = "QuestHijack" }, new Sprite { name = "QuestMadness" }, new Sprite { name = "QuestBomber" } };
        control.DefaultQuestIcon = new Sprite { name = "QuestDefault" };

        // The new panels are appended after the RightPanel's existing ones. With three panels
        // already present, the task tab becomes index 3 and the list becomes 4. Array.Resize keeps
        // the old entries and grows both arrays equally, so each button keeps the same index as
        // its panel.
        int first = right.Panels.Length;
        GameObject[] panels = { tasks, list };
        string[] buttons = { "TasksButton", "TasksListButton" };
        Array.Resize(ref right.Panels, first + panels.Length);
        Array.Resize(ref right.PanelButtons, first + panels.Length);
        for (int i = 0; i < panels.Length; i++)
        {
            // Each pass copies the index into its own local, so each lambda captures a different
            // value. Capturing i directly would make both buttons call SetPanel(first + 2), one
            // past the end.
            int index = first + i;
            right.Panels[index] = panels[i];
            Button button = UIButton(buttons[i], right.gameObject);
            // PanelButtons stores each button's Image, not the Button itself.
            right.PanelButtons[index] = button.GetComponent<Image>();
            button.onClick.AddListener(() => right.SetPanel(index));
        }
    }

    // The race: four tracks (two for cars, two for bikes), each a start grid and a path of
    // points; the checkpoint marker, the ranks, the race screen and the race's map markers.
    static void Race(GameObject canvas)
    {
        var race = new GameObject("RaceController");
        race.AddComponent<RaceState>();
        var controller = race.AddComponent<RaceController>();
        controller.CheckPoint = Child("RaceCheckPoint", race);
        var starts = new StartPositionsInfo[4];
        var paths = new WayPointsPathData[4];
        for (int track = 0; track < 4; track++)
        {
            // Tracks 0 and 1 are for cars, and tracks 2 and 3 are for motorcycles.
            CategoryVehicle category = track < 2 ? CategoryVehicle.CAR : CategoryVehicle.MOTORCYCLE;
            var start = Child("RaceStart" + track, race);
            start.AddComponent<AreaArchitect.InteractiveVehicleStore>();
            starts[track] = start.AddComponent<StartPositionsInfo>();
            // The tracks sit 100 units apart in x: 200, 300, 400 and 500. Each grid has three
            // slots 5 units apart at z = -200, holding vehicle IDs 1 to 3. Track 0's slots are at
            // x = 200, 205 and 210.
            float x = 200f + 100f * track;
            var grid = new StartPositionData[3];
            for (int i = 0; i < grid.Length; i++)
            {
                grid[i] = new StartPositionData { Position = new Vector3(x + 5f * i, 0f, -200f), VehicleID = i + 1, VehicleCategory = category };
            }
            starts[track].Grid = new StartPositionsData { Positions = grid, Count = grid.Length };
            var points = new WayPointsData[4];
            // The path is a rectangle 80 units wide and 100 deep, run from (x, -100) to (x+80,
            // -100) to (x+80, -200) to (x, -200). Its last corner is the first grid slot. Because
            // tracks are 100 apart and paths 80 wide, no two tracks overlap.
            Vector3[] corners = { new Vector3(x, 0f, -100f), new Vector3(x + 80f, 0f, -100f), new Vector3(x + 80f, 0f, -200f), new Vector3(x, 0f, -200f) };
            for (int i = 0; i < points.Length; i++)
            {
                // Every point uses its corner as both path position and checkpoint centre, with
                // the same radius of 10 and maximum speed of 80.
                points[i] = new WayPointsData { Position = corners[i], CenterCheckPoint = corners[i], RadiusCheckPoint = 10f, MaxSpeed = 80f };
            }
            paths[track] = new WayPointsPathData { Path = points, Count = points.Length };
        }
        Set(controller, "starts", starts);
        Set(controller, "paths", paths);

        var radar = race.AddComponent<RaceRadar>();
        radar.checkPointSprite = new Sprite { name = "RaceCheckPointIcon" };
        radar.rivalSprite = new Sprite { name = "RaceRivalIcon" };

        var screen = Child("RaceUI", canvas);
        var ui = screen.AddComponent<RaceUI>();
        // The position and laps texts sit under InfoPanel, and the timer sits under
        // CountdownPanel. Both panels start hidden.
        ui.InfoPanel = Child("RaceInfo", screen);
        ui.InfoPanel.SetActive(false);
        ui.Position = Child("RacePosition", ui.InfoPanel).AddComponent<Text>();
        ui.Laps = Child("RaceLaps", ui.InfoPanel).AddComponent<Text>();
        ui.CountdownPanel = Child("RaceCountdown", screen);
        ui.CountdownPanel.SetActive(false);
        ui.Timer = Child("RaceTimer", ui.CountdownPanel).AddComponent<Text>();
    }
}
