using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tutorials group: showing and recording tutorials, waiting and acting steps, tutorial elements.
public class TutorialTests
{
    // Static events of destroyed scripts would outlive a Reset: each keeps only its initial empty handler.
    static TutorialTests()
    {
        UnityHost.Resetting += () =>
        {
            foreach (var t in new[] { typeof(Car), typeof(Goal), typeof(SportsInputManager), typeof(UpdateManager), typeof(Tutorial), typeof(Ball) })
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                    if (f.GetValue(null) is Delegate d) f.SetValue(null, d.GetInvocationList()[0]);
        };
    }

    static GameManager Boot(TestGroup group = TestGroup.None)
    {
        UnityHost.Reset();
        var gm = Scene.Boot(("TestGroup", group));
        Scene.Add<TutorialManager>("Tutorials");
        Scene.Add<LocalizationManager>("Localization");
        return gm;
    }

    // An inactive tutorial object of type T; Activate it once its steps are added.
    static T Tutorial<T>(string name, string trigger, params (string, object)[] fields) where T : Tutorial
    {
        var go = new GameObject(name);
        go.SetActive(false);
        var t = go.AddComponent<T>();
        UnityHost.Set(t, "_tutorialName", name);
        UnityHost.Set(t, "_triggeringEvent", trigger);
        foreach (var (f, v) in fields) UnityHost.Set(t, f, v);
        return t;
    }

    static T Step<T>(Component parent, params (string, object)[] fields) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent.transform);
        var c = go.AddComponent<T>();
        foreach (var (f, v) in fields) UnityHost.Set(c, f, v);
        return c;
    }

    // An array of the field's private struct type, from the structs' field values in declaration order.
    static Array Entries(object target, string field, params object[] values)
    {
        var type = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).FieldType.GetElementType();
        var fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        var array = Array.CreateInstance(type, values.Length / fields.Length);
        for (int i = 0; i < array.Length; i++)
        {
            var entry = Activator.CreateInstance(type);
            for (int j = 0; j < fields.Length; j++) fields[j].SetValue(entry, values[i * fields.Length + j]);
            array.SetValue(entry, i);
        }
        return array;
    }

    static Button NewButton(string name) => Scene.Add<Button>(name);

    static void Raise(string name) => DDSportsEventManager.AddGenericEvent(name);

    [Fact]
    public void Tutorial_ShownOnItsEvent_NotWhenCompletedOrOtherGroup_RecordedAndSaved()
    {
        var gm = Boot(TestGroup.B);
        gm.PlayerData.CompletedTutorials.Add("Done");
        Button locked = NewButton("Locked"), click = NewButton("Click"), next = NewButton("Next"), done = NewButton("Done");
        var intro = Tutorial<Tutorial>("Intro", "Intro");
        Step<ButtonDisablerTutorialComponent>(intro, ("_buttonsToDisable", new[] { locked }), ("_isCompleted", true));
        Step<ButtonClickedTutorialComponent>(intro, ("_button", click));
        var depended = Tutorial<TutorialDependedTutorial>("Next", "", ("_dependedTutorial", intro));
        Step<ButtonDisablerTutorialComponent>(depended, ("_buttonsToDisable", new[] { next }));
        var completed = Tutorial<Tutorial>("Done", "Done");
        Step<ButtonDisablerTutorialComponent>(completed, ("_buttonsToDisable", new[] { done }));
        var otherGroup = Tutorial<Tutorial>("Other", "Other", ("_testGroup", TestGroup.A));
        foreach (var t in new Tutorial[] { intro, depended, completed, otherGroup }) t.gameObject.SetActive(true);
        var dependant = Scene.Add<TutorialDependant>("Shop", ("_tutorialName", "Intro"));
        Scene.Add<LaunchTutorial>("Launch", ("_tutorialName", "Intro"));

        UnityHost.Frame();
        Raise("Done");
        Raise("Other");
        Assert.False(locked.interactable);
        Assert.False(next.interactable);
        Assert.True(done.interactable);
        Assert.True(otherGroup == null);
        Assert.True(dependant == null);

        click.onClick.Invoke();
        Assert.True(locked.interactable);
        Assert.Equal(new[] { "Done", "Intro" }, gm.PlayerData.CompletedTutorials);
        var path = Application.persistentDataPath;
        UnityHost.Reset();
        Application.persistentDataPath = path;
        Assert.Contains("Intro", Scene.Boot().PlayerData.CompletedTutorials);
    }

    [Fact]
    public void WaitingSteps_CompleteOnGoalsHitsCarChargesJumpsInputAndEvents()
    {
        var gm = Boot();
        Scene.Add<SportsInputManager>("Input", ("_inputSettings", ScriptableObject.CreateInstance<InputSettings>()));
        var carObject = new GameObject("Car") { tag = "Car" };
        var body = carObject.AddComponent<Rigidbody2D>();
        var car = carObject.AddComponent<Car>();
        car.SuperSoccerCarData = ScriptableObject.CreateInstance<SuperSoccerCarData>();
        var goal = Scene.Add<Goal>("Goal");
        var ballObject = new GameObject("Ball");
        ballObject.SetActive(false);
        ballObject.AddComponent<Rigidbody2D>();
        var ball = ballObject.AddComponent<Ball>();
        UnityHost.Set(ball, "_ballExplosion", new GameObject("Explosion"));
        UnityHost.Set(ball, "_shadow", new GameObject("Shadow").AddComponent<SpriteRenderer>());
        UnityHost.Set(ball, "_sprite", new GameObject("Sprite").transform);
        UnityHost.Set(ball, "_trail", ballObject.AddComponent<TrailRenderer>());
        var ballCollider = ballObject.AddComponent<Collider2D>();
        ballObject.SetActive(true);
        var shown = new GameObject("Shown");

        var tutorial = Tutorial<Tutorial>("Play", "Play");
        var goals = Step<GoalEventTutorialComponent>(tutorial, ("_eventInstances", 2));
        var hits = Step<BallEventTutorialComponent>(tutorial, ("_tagsToCheck", new[] { "Car" }), ("_eventInstances", 2), ("_hitCooldown", 0.5f));
        var shot = Step<CarResourceGainedTutorialComponent>(tutorial, ("_amountToComplete", 5f));
        var energy = Step<CarResourceGainedTutorialComponent>(tutorial, ("_carResourceType", CarResourceType.JumpEnergy), ("_amountToComplete", 20f));
        var jumped = Step<ObserverPlayerJumpTutorialComponent>(tutorial);
        var right = Step<InputReceivedTutorialComponent>(tutorial, ("_inputType", 0));
        var down = Step<InputReceivedTutorialComponent>(tutorial, ("_inputType", 2));
        var up = Step<InputReceivedTutorialComponent>(tutorial, ("_inputType", 3));
        var kicks = Step<GameplayEventTutorialComponent>(tutorial, ("_gameplayEvent", "Kick"), ("_amountToComplete", 2));
        var observed = Step<ObserverDDEventsTutorialComponent>(tutorial);
        UnityHost.Set(observed, "_eventsToObserve", Entries(observed, "_eventsToObserve", "A", 1, "B", 2));
        var mirror = Step<ToggleOnCompleteTutorialComponent>(tutorial, ("_componentToListen", kicks), ("_gameObjectToToggle", shown));
        tutorial.gameObject.SetActive(true);
        Raise("Play");
        Assert.False(shown.activeSelf);

        UnityHost.Run(0.6f);
        Assert.True(shot.IsCompleted);
        goal.SendMessage("OnTriggerEnter2D", ballCollider);
        Assert.False(goals.IsCompleted);
        goal.SendMessage("OnTriggerEnter2D", ballCollider);
        Assert.True(goals.IsCompleted);
        ballObject.SendMessage("OnCollisionEnter2D", new Collision2D(carObject));
        ballObject.SendMessage("OnCollisionEnter2D", new Collision2D(carObject));
        Assert.False(hits.IsCompleted);
        UnityHost.Run(0.6f);
        ballObject.SendMessage("OnCollisionEnter2D", new Collision2D(carObject));
        Assert.True(hits.IsCompleted);

        UnityHost.SetAxis("P1HorizontalAxis", 0.05f);
        UnityHost.Frame();
        Assert.False(right.IsCompleted);
        UnityHost.SetAxis("P1HorizontalAxis", 0.5f);
        UnityHost.SetButton("P1JumpButton", true);
        UnityHost.Frame();
        Assert.True(right.IsCompleted && down.IsCompleted);
        Assert.False(energy.IsCompleted || up.IsCompleted);
        UnityHost.Run(0.5f);
        Assert.True(energy.IsCompleted);
        UnityHost.SetButton("P1JumpButton", false);
        UnityHost.Frame();
        Assert.True(up.IsCompleted && jumped.IsCompleted);
        Assert.True(body.velocity.y > 10f);

        Raise("Kick");
        Raise("A");
        Raise("B");
        Assert.False(kicks.IsCompleted || mirror.IsCompleted || observed.IsCompleted);
        Raise("Kick");
        Assert.True(mirror.IsCompleted && shown.activeSelf);
        Assert.Empty(gm.PlayerData.CompletedTutorials);
        Raise("B");
        Assert.True(observed.IsCompleted);
        Assert.Equal(new[] { "Play" }, gm.PlayerData.CompletedTutorials);
    }

    [Fact]
    public void ActingSteps_SetUpStartAndRestoreOnRelease_CompleteButtonEndsTheTutorial()
    {
        var gm = Boot();
        Button locked = NewButton("Locked"), click = NewButton("Click"), finish = NewButton("Finish");
        var shown = new GameObject("Shown");
        shown.SetActive(false);
        GameObject hidden = new GameObject("Hidden"), toggled = new GameObject("Toggled");
        var canvas = Scene.Add<Canvas>("Canvas");
        canvas.sortingOrder = 3;
        Text label = Scene.Add<Text>("Label"), text = Scene.Add<Text>("Text");
        var seen = Scene.Listen("S", "T", "R", "KickOff", "MatchEnded");

        var tutorial = Tutorial<Tutorial>("Shop", "Shop");
        Step<CompleteTutorialButtonTutorialComponent>(tutorial, ("_button", finish));
        var clicked = Step<ButtonClickedTutorialComponent>(tutorial, ("_button", click));
        Step<ButtonDisablerTutorialComponent>(tutorial, ("_buttonsToDisable", new[] { locked }));
        Step<GameObjectEnablerTutorialComponent>(tutorial, ("_gameObjectsToShow", new[] { shown }));
        var toggler = Step<GameObjectTogglerTutorialComponent>(tutorial);
        UnityHost.Set(toggler, "_toggleOnStart", Entries(toggler, "_toggleOnStart", hidden, false));
        UnityHost.Set(toggler, "_toggleOnTutorialSetup", Entries(toggler, "_toggleOnTutorialSetup", toggled, false));
        UnityHost.Set(toggler, "_toggleOnTutorialRelease", Entries(toggler, "_toggleOnTutorialRelease", toggled, true));
        Step<SetCanvasSortingOrderTutorialComponent>(tutorial, ("_canvas", canvas), ("_sortingOrder", 50));
        Step<ChangeLabelTutorialComponent>(tutorial, ("_label", label), ("_labelTextKey", "get_guide_shop"));
        Step<TextTutorialComponent>(tutorial, ("_textComponent", text), ("_textKey", "get_guide_upgrade"));
        Step<CreateDDEventTutorialComponent>(tutorial, ("_eventsOnSetup", new[] { "S" }), ("_eventsOnStart", new[] { "T" }), ("_eventsOnRelease", new[] { "R" }));
        Step<DDSportsGameplayEventTutorialComponent>(tutorial, ("_fireGameplayEventsOnStart", new[] { DDSportsGameplayEvents.KickOff }),
            ("_fireGameplayEventsOnRelease", new[] { DDSportsGameplayEvents.MatchEnded }));
        tutorial.gameObject.SetActive(true);
        UnityHost.Frame();
        Assert.False(hidden.activeSelf);

        Raise("Shop");
        Assert.False(locked.interactable);
        Assert.True(shown.activeSelf);
        Assert.False(toggled.activeSelf);
        Assert.True(canvas.overrideSorting);
        Assert.Equal((50, "UI"), (canvas.sortingOrder, canvas.sortingLayerName));
        Assert.Equal("Get this skin in the shop.", label.text);
        Assert.Equal("Upgrade your car to unlock this skin.", text.text);
        Assert.Equal(new[] { "S", "T", "KickOff" }, seen);

        click.onClick.Invoke();
        Assert.True(clicked.IsCompleted);
        Assert.Empty(gm.PlayerData.CompletedTutorials);
        finish.onClick.Invoke();
        Assert.Equal(new[] { "Shop" }, gm.PlayerData.CompletedTutorials);
        Assert.True(locked.interactable && toggled.activeSelf);
        Assert.False(shown.activeSelf);
        Assert.Equal((3, "Default"), (canvas.sortingOrder, canvas.sortingLayerName));
        Assert.Equal("", text.text);
        Assert.Equal(new[] { "S", "T", "KickOff", "R", "MatchEnded" }, seen);
    }

    [Fact]
    public void SceneAnimationAndTimedSteps_CompleteWhenTheSceneLoadsTheAnimationEndsAndTheWaitEnds()
    {
        var gm = Boot();
        var box = new GameObject("Box").transform;
        var tutorial = Tutorial<Tutorial>("Arena", "Arena");
        var scene = Step<AddScenesTutorialComponent>(tutorial, ("_sceneToAdd", "ArenaScene"));
        var animation = Step<AnimationTutorialComponent>(tutorial, ("_gameObjectToAnimate", box.gameObject), ("_delay", 0.2f),
            ("_animation", ScriptableObject.CreateInstance<AnimationScriptable>()));
        var timed = Step<TimedTutorialComponent>(tutorial);
        tutorial.gameObject.SetActive(true);
        Raise("Arena");
        Assert.False(scene.IsCompleted || timed.IsCompleted);

        UnityHost.Frame();
        Assert.True(scene.IsCompleted && timed.IsCompleted);
        UnityHost.Run(0.15f);
        Assert.Equal(Vector3.one, box.localScale);
        UnityHost.Run(0.2f);
        Assert.InRange(box.localScale.x, 0.1f, 0.9f);
        Assert.Empty(gm.PlayerData.CompletedTutorials);
        UnityHost.Run(0.2f);
        Assert.Equal(Vector3.one, box.localScale);
        Assert.True(animation.IsCompleted);
        Assert.Equal(new[] { "Arena" }, gm.PlayerData.CompletedTutorials);
    }

    [Fact]
    public void BubbleStep_WriterTypesEachMessage_SkippingFillsTheText()
    {
        var gm = Boot();
        var bubble = new GameObject("Bubble");
        bubble.SetActive(false);
        var text = bubble.AddComponent<Text>();
        bubble.AddComponent<Writer>();
        var controller = bubble.AddComponent<TutorialBubbleController>();
        bubble.SetActive(true);
        var tutorial = Tutorial<Tutorial>("Talk", "Talk");
        Step<TutorialBubbleTutorialComponent>(tutorial, ("_messages", new[] { "get_guide_shop", "Hi" }), ("_tutorialBubbleController", controller));
        tutorial.gameObject.SetActive(true);

        Raise("Talk");
        Assert.Equal("G<color=#ffffff00>et this skin in the shop.</color>", text.text);
        UnityHost.Run(0.35f);
        Assert.StartsWith("Get <color=#ffffff00>", text.text);
        controller.OnClickBubble();
        Assert.Equal("Get this skin in the shop.", text.text);
        UnityHost.Run(0.9f);
        Assert.Equal("Get this skin in the shop.", text.text);
        UnityHost.Run(0.15f);
        Assert.Equal("H<color=#ffffff00>i</color>", text.text);
        Assert.Empty(gm.PlayerData.CompletedTutorials);
        UnityHost.Run(0.3f);
        Assert.Equal("Hi<color=#ffffff00></color>", text.text);
        Assert.Equal(new[] { "Talk" }, gm.PlayerData.CompletedTutorials);
    }

    [Fact]
    public void Elements_ToggleOnTheirEvents_LabelSetsText_ArrowPulses_TesterRaisesOnT()
    {
        Boot();
        var hint = Scene.Add<TogglableTutorialElement>("Hint", ("_startEvent", "HintOn"), ("_completeEvent", "HintOff"));
        var label = new GameObject("Label");
        label.SetActive(false);
        var text = label.AddComponent<Text>();
        var textLabel = label.AddComponent<TutorialTextLabel>();
        UnityHost.Set(textLabel, "_startEvent", "Say");
        UnityHost.Set(textLabel, "_completeEvent", "");
        UnityHost.Set(textLabel, "_textEntries", Entries(textLabel, "_textEntries", "Say", "Hello"));
        label.SetActive(true);
        Scene.Add<TutorialTester>("Tester", ("_tutorialEventName", "HintOn"));
        Scene.Add<UpdateManager>("Updates");
        var arrow = Scene.Add<TutorialArrow>("Arrow").transform;

        UnityHost.Frame();
        Assert.False(hint.gameObject.activeSelf);
        Raise("HintOn");
        Assert.True(hint.gameObject.activeSelf);
        Raise("HintOff");
        Assert.False(hint.gameObject.activeSelf);
        UnityHost.SetKey(KeyCode.T, true);
        UnityHost.Frame();
        Assert.True(hint.gameObject.activeSelf);

        UnityHost.Run(1.1f);
        Raise("Say");
        Assert.Equal("Hello", text.text);
        float pulse = Mathf.Sin(Time.time * 5f) * 0.5f;
        Assert.Equal(1f - pulse, arrow.localScale.x, 4);
        Assert.Equal(1f + pulse, arrow.localScale.y, 4);
        UnityHost.Frame();
        Assert.NotEqual(1f - pulse, arrow.localScale.x, 4);
    }

    [Fact]
    public void ShownTutorial_RaisedAgain_IsNotSetUpTwice()
    {
        var gm = Boot();
        var tutorial = Tutorial<Tutorial>("Once", "Go");
        var observed = Step<ObserverDDEventsTutorialComponent>(tutorial);
        UnityHost.Set(observed, "_eventsToObserve", Entries(observed, "_eventsToObserve", "Kick", 1));
        tutorial.gameObject.SetActive(true);
        Raise("Go");
        Raise("Go");
        Raise("Kick");
        Raise("Go");
        Assert.Equal(new[] { "Once" }, gm.PlayerData.CompletedTutorials);
    }
}
