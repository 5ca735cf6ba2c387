/*
 * Tutorials are built as inactive objects whose step components sit on child objects, then
 * activated and driven by generic events raised through DDSportsEventManager. Tests also invoke
 * buttons, send physics messages and step frames with UnityHost. Boot resets the host and adds the
 * boot scene with a test group, plus the tutorial and localization managers. A tutorial's name is
 * appended to PlayerData.CompletedTutorials when it ends, which is how tests detect the end.
 * Static events on game types outlive a host reset, so the static constructor trims them on every
 * reset.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.UnityHost;

// The tutorials group: showing and recording tutorials, waiting and acting steps, elements.
public class TutorialTests
{
    // Static events keep only their initial empty handler on Reset, dropping destroyed scripts.
    static TutorialTests()
    {
        // This handler is subscribed once, when the class first loads, and then runs on every
        // later Reset.
        UnityHost.Resetting += () =>
        {
            foreach (var t in new[] { typeof(Car), typeof(Goal), typeof(SportsInputManager), typeof(UpdateManager), typeof(Tutorial), typeof(Ball) })
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                    if (f.GetValue(null) is Delegate d) f.SetValue(null, d.GetInvocationList()[0]);
        };
    }

    static GameManager Boot(TestGroup group = TestGroup.None)
    {
        Reset();
        // The group is set on GameManager before its Start; tutorials of another group are then
        // removed, as the first test shows.
        var gm = Scene.Boot(("TestGroup", group));
        Scene.Add<TutorialManager>("Tutorials");
        // Localization turns keys such as get_guide_shop into the English texts the tests expect.
        Scene.Add<LocalizationManager>("Localization");
        return gm;
    }

    // An inactive tutorial object; activated once its steps are added.
    static T Tutorial<T>(string name, string trigger, params (string, object)[] fields) where T : Tutorial
    {
        var go = new GameObject(name);
        go.SetActive(false);
        var t = go.AddComponent<T>();
        // This name is also what CompletedTutorials records when the tutorial ends.
        Set(t, "_tutorialName", name);
        Set(t, "_triggeringEvent", trigger);
        foreach (var (f, v) in fields) Set(t, f, v);
        return t;
    }

    static T Step<T>(Component parent, params (string, object)[] fields) where T : Component
    {
        // Each step gets its own child named after its type; made under an inactive tutorial, it
        // first wakes when the tutorial is activated.
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent.transform);
        var c = go.AddComponent<T>();
        foreach (var (f, v) in fields) Set(c, f, v);
        return c;
    }

    // Sets an array of the field's private struct type from the structs' field values in declaration order.
    static void SetEntries(object target, string field, params object[] values)
    {
        // The element type is read from the field by reflection, so the private struct need not be
        // named here.
        var type = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).FieldType.GetElementType();
        var fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // Entries = values ÷ struct fields: "A", 1, "B", 2 on a two-field struct gives (A, 1) and
        // (B, 2); integer division drops any leftover values.
        var array = Array.CreateInstance(type, values.Length / fields.Length);
        for (int i = 0; i < array.Length; i++)
        {
            // The struct is boxed, so SetValue changes the box, and that box is what goes into the
            // array.
            var entry = Activator.CreateInstance(type);
            for (int j = 0; j < fields.Length; j++) fields[j].SetValue(entry, values[i * fields.Length + j]);
            array.SetValue(entry, i);
        }
        Set(target, field, array);
    }

    /// <summary>
    /// Raises an event with no payload; the triggers and observing steps here are keyed by this
    /// name.
    /// </summary>
    static void Raise(string name) => DDSportsEventManager.AddGenericEvent(name);

    [Fact]
    public void Tutorial_ShownOnItsEvent_NotIfDoneOrOtherGroup_Saved()
    {
        var gm = Boot(TestGroup.B);
        // "Done" is finished before boot, so raising its event must not show it.
        gm.PlayerData.CompletedTutorials.Add("Done");
        Button locked = Scene.Add<Button>("Locked"), click = Scene.Add<Button>("Click"), next = Scene.Add<Button>("Next"), done = Scene.Add<Button>("Done");
        var intro = Tutorial<Tutorial>("Intro", "Intro");
        // This disabler is already completed, leaving the click as the only step Intro waits for.
        Step<ButtonDisablerTutorialComponent>(intro, ("_buttonsToDisable", new[] { locked }), ("_isCompleted", true));
        Step<ButtonClickedTutorialComponent>(intro, ("_button", click));
        // With no trigger of its own, this tutorial follows Intro and disables Next along with it.
        var depended = Tutorial<TutorialDependedTutorial>("Next", "", ("_dependedTutorial", intro));
        Step<ButtonDisablerTutorialComponent>(depended, ("_buttonsToDisable", new[] { next }));
        var completed = Tutorial<Tutorial>("Done", "Done");
        Step<ButtonDisablerTutorialComponent>(completed, ("_buttonsToDisable", new[] { done }));
        var otherGroup = Tutorial<Tutorial>("Other", "Other", ("_testGroup", TestGroup.A));
        foreach (var x in new Tutorial[] { intro, depended, completed, otherGroup }) x.gameObject.SetActive(true);
        var dependant = Scene.Add<TutorialDependant>("Shop", ("_tutorialName", "Intro"));
        // LaunchTutorial shows Intro on Start without its trigger being raised.
        Scene.Add<LaunchTutorial>("Launch", ("_tutorialName", "Intro"));

        Frame();
        Raise("Done");
        Raise("Other");
        // Locked and Next are disabled by Intro and its follower; Done stays usable because its
        // finished tutorial was never shown.
        Assert.Equal((false, false, true), (locked.interactable, next.interactable, done.interactable));
        // The group-A tutorial and the dependant were destroyed, so Unity's == null holds.
        Assert.True(otherGroup == null && dependant == null);

        // The click finishes Intro: its button is re-enabled and "Intro" is appended after the
        // saved "Done".
        click.onClick.Invoke();
        Assert.True(locked.interactable);
        Assert.Equal(new[] { "Done", "Intro" }, gm.PlayerData.CompletedTutorials);
        // The data path is put back after Reset, so the fresh boot reads the file saved above.
        var path = Application.persistentDataPath;
        Reset();
        Application.persistentDataPath = path;
        Assert.Contains("Intro", Scene.Boot().PlayerData.CompletedTutorials);
    }

    [Fact]
    public void TutorialWithoutTrigger_LeavesTheOthersShownOnTheirEvents()
    {
        Boot();
        var button = Scene.Add<Button>("Locked");
        var drill = Tutorial<Tutorial>("Drill", "DribbleDrill");
        Step<ButtonDisablerTutorialComponent>(drill, ("_buttonsToDisable", new[] { button }));
        drill.gameObject.SetActive(true);
        // An active tutorial with an empty trigger must not stop Drill from showing on its event.
        Tutorial<Tutorial>("NoTrigger", "").gameObject.SetActive(true);
        Frame();
        Raise("DribbleDrill");
        Assert.False(button.interactable);
    }

    [Fact]
    public void WaitingSteps_CompleteOnWhatTheGameDoes()
    {
        var gm = Boot();
        Scene.Add<SportsInputManager>("Input", ("_inputSettings", ScriptableObject.CreateInstance<InputSettings>()));
        // The "Car" tag is what the ball-hit step filters on.
        var carObject = new GameObject("Car") { tag = "Car" };
        var body = carObject.AddComponent<Rigidbody2D>();
        carObject.AddComponent<Car>().SuperSoccerCarData = ScriptableObject.CreateInstance<SuperSoccerCarData>();
        var goal = Scene.Add<Goal>("Goal");
        var ballObject = new GameObject("Ball");
        // The ball stays inactive while its private references are set, so it wakes with them in
        // place.
        ballObject.SetActive(false);
        ballObject.AddComponent<Rigidbody2D>();
        var ball = ballObject.AddComponent<Ball>();
        foreach (var (f, v) in new (string, object)[] { ("_ballExplosion", new GameObject()), ("_shadow", ballObject.AddComponent<SpriteRenderer>()),
            ("_sprite", ballObject.transform), ("_trail", ballObject.AddComponent<TrailRenderer>()) }) Set(ball, f, v);
        var ballCollider = ballObject.AddComponent<Collider2D>();
        ballObject.SetActive(true);
        var shown = new GameObject("Shown");

        var t = Tutorial<Tutorial>("Play", "Play");
        var goals = Step<GoalEventTutorialComponent>(t, ("_eventInstances", 2));
        // Two hits are needed, but hits less than 0.5 s apart count once.
        var hits = Step<BallEventTutorialComponent>(t, ("_tagsToCheck", new[] { "Car" }), ("_eventInstances", 2), ("_hitCooldown", 0.5f));
        var shot = Step<CarResourceGainedTutorialComponent>(t, ("_amountToComplete", 5f));
        var energy = Step<CarResourceGainedTutorialComponent>(t, ("_carResourceType", CarResourceType.JumpEnergy), ("_amountToComplete", 20f));
        var jumped = Step<ObserverPlayerJumpTutorialComponent>(t);
        // Input types 0, 2 and 3 complete on horizontal input, on jump pressed and on jump
        // released, as the asserts below show.
        var right = Step<InputReceivedTutorialComponent>(t, ("_inputType", 0));
        var down = Step<InputReceivedTutorialComponent>(t, ("_inputType", 2));
        var up = Step<InputReceivedTutorialComponent>(t, ("_inputType", 3));
        var kicks = Step<GameplayEventTutorialComponent>(t, ("_gameplayEvent", "Kick"), ("_amountToComplete", 2));
        var observed = Step<ObserverDDEventsTutorialComponent>(t);
        // Waits for "A" once and "B" twice.
        SetEntries(observed, "_eventsToObserve", "A", 1, "B", 2);
        var mirror = Step<ToggleOnCompleteTutorialComponent>(t, ("_componentToListen", kicks), ("_gameObjectToToggle", shown));
        t.gameObject.SetActive(true);
        Raise("Play");
        Raise("Play"); // already shown: not set up twice
        Assert.False(shown.activeSelf);

        Run(0.6f);
        Assert.True(shot.IsCompleted);
        // score sends the goal a trigger entry from the ball; hit sends the ball a collision from
        // the car.
        Action score = () => goal.SendMessage("OnTriggerEnter2D", ballCollider), hit = () => ballObject.SendMessage("OnCollisionEnter2D", new Collision2D(carObject));
        score();
        Assert.False(goals.IsCompleted);
        score();
        // These two hits fall within the 0.5 s cooldown and count once; the third, 0.6 s later, is
        // the second.
        hit();
        hit();
        Assert.True(goals.IsCompleted && !hits.IsCompleted);
        Run(0.6f);
        hit();
        Assert.True(hits.IsCompleted);

        // 0.05 on the axis is too small to count; 0.5 counts.
        SetAxis("P1HorizontalAxis", 0.05f);
        Frame();
        Assert.False(right.IsCompleted);
        SetAxis("P1HorizontalAxis", 0.5f);
        SetButton("P1JumpButton", true);
        Frame();
        Assert.True(right.IsCompleted && down.IsCompleted);
        Assert.False(energy.IsCompleted || up.IsCompleted);
        // Holding jump another 0.5 s fills the 20 jump energy.
        Run(0.5f);
        Assert.True(energy.IsCompleted);
        SetButton("P1JumpButton", false);
        Frame();
        // Releasing jump completes the release step and the jump observer, and the car moves up
        // faster than 10.
        Assert.True(up.IsCompleted && jumped.IsCompleted && body.velocity.y > 10f);

        Raise("Kick");
        Raise("A");
        Raise("B");
        Assert.False(kicks.IsCompleted || mirror.IsCompleted || observed.IsCompleted);
        // The second Kick completes kicks, and with it the mirror, which shows the object.
        Raise("Kick");
        Assert.True(mirror.IsCompleted && shown.activeSelf);
        Assert.Empty(gm.PlayerData.CompletedTutorials);
        // B's second raise finishes the last open step, so only now is "Play" recorded.
        Raise("B");
        Assert.Equal(new[] { "Play" }, gm.PlayerData.CompletedTutorials);
    }

    [Fact]
    public void ActingSteps_ActAndRestore_CompleteButtonEndsTheTutorial()
    {
        var gm = Boot();
        Button locked = Scene.Add<Button>("Locked"), click = Scene.Add<Button>("Click"), finish = Scene.Add<Button>("Finish");
        var shown = new GameObject("Shown");
        shown.SetActive(false);
        GameObject hidden = new GameObject("Hidden"), toggled = new GameObject("Toggled");
        var canvas = Scene.Add<Canvas>("Canvas");
        // Order 3 is what the canvas must get back at release.
        canvas.sortingOrder = 3;
        Text label = Scene.Add<Text>("Label"), text = Scene.Add<Text>("Text");
        var seen = Scene.Listen("S", "T", "R", "KickOff", "MatchEnded");

        var t = Tutorial<Tutorial>("Shop", "Shop");
        // Clicking this ends the whole tutorial, even while other steps are open.
        Step<CompleteTutorialButtonTutorialComponent>(t, ("_button", finish));
        var clicked = Step<ButtonClickedTutorialComponent>(t, ("_button", click));
        Step<ButtonDisablerTutorialComponent>(t, ("_buttonsToDisable", new[] { locked }));
        Step<GameObjectEnablerTutorialComponent>(t, ("_gameObjectsToShow", new[] { shown }));
        var toggler = Step<GameObjectTogglerTutorialComponent>(t);
        // Each toggler entry is (object, active): hidden goes off on Start, toggled goes off at
        // setup and on again at release.
        SetEntries(toggler, "_toggleOnStart", hidden, false);
        SetEntries(toggler, "_toggleOnTutorialSetup", toggled, false);
        SetEntries(toggler, "_toggleOnTutorialRelease", toggled, true);
        Step<SetCanvasSortingOrderTutorialComponent>(t, ("_canvas", canvas), ("_sortingOrder", 50));
        Step<ChangeLabelTutorialComponent>(t, ("_label", label), ("_labelTextKey", "get_guide_shop"));
        Step<TextTutorialComponent>(t, ("_textComponent", text), ("_textKey", "get_guide_upgrade"));
        // S is raised at setup, T at start and R at release; the next step adds KickOff at start
        // and MatchEnded at release.
        Step<CreateDDEventTutorialComponent>(t, ("_eventsOnSetup", new[] { "S" }), ("_eventsOnStart", new[] { "T" }), ("_eventsOnRelease", new[] { "R" }));
        Step<DDSportsGameplayEventTutorialComponent>(t, ("_fireGameplayEventsOnStart", new[] { DDSportsGameplayEvents.KickOff }),
            ("_fireGameplayEventsOnRelease", new[] { DDSportsGameplayEvents.MatchEnded }));
        t.gameObject.SetActive(true);
        Frame();
        // The first frame runs Start, which applies _toggleOnStart before any trigger.
        Assert.False(hidden.activeSelf);

        Raise("Shop");
        Assert.Equal((false, true, false), (locked.interactable, shown.activeSelf, toggled.activeSelf));
        Assert.Equal((true, 50, "UI"), (canvas.overrideSorting, canvas.sortingOrder, canvas.sortingLayerName));
        Assert.Equal("Get this skin in the shop.", label.text);
        Assert.Equal("Upgrade your car to unlock this skin.", text.text);
        Assert.Equal(new[] { "S", "T", "KickOff" }, seen);

        click.onClick.Invoke();
        Assert.True(clicked.IsCompleted);
        // The clicked step is complete, yet the tutorial stays open until the finish button.
        Assert.Empty(gm.PlayerData.CompletedTutorials);
        finish.onClick.Invoke();
        Assert.Equal(new[] { "Shop" }, gm.PlayerData.CompletedTutorials);
        // Release undoes each step's change: the button is enabled, shown is hidden, toggled is
        // on, sorting is restored, the text is emptied and the release events are raised.
        Assert.Equal((true, false, true), (locked.interactable, shown.activeSelf, toggled.activeSelf));
        Assert.Equal((3, "Default"), (canvas.sortingOrder, canvas.sortingLayerName));
        Assert.Equal("", text.text);
        Assert.Equal(new[] { "S", "T", "KickOff", "R", "MatchEnded" }, seen);
    }

    [Fact]
    public void SceneAnimationAndTimedSteps_CompleteWhenDone()
    {
        var gm = Boot();
        var box = new GameObject("Box").transform;
        var t = Tutorial<Tutorial>("Arena", "Arena");
        var scene = Step<AddScenesTutorialComponent>(t, ("_sceneToAdd", "ArenaScene"));
        // The default AnimationScriptable starts 0.2 s after the tutorial shows.
        var animation = Step<AnimationTutorialComponent>(t, ("_gameObjectToAnimate", box.gameObject), ("_delay", 0.2f),
            ("_animation", ScriptableObject.CreateInstance<AnimationScriptable>()));
        var timed = Step<TimedTutorialComponent>(t);
        t.gameObject.SetActive(true);
        Raise("Arena");
        // Neither step completes during Raise; both complete on the next frame.
        Assert.False(scene.IsCompleted || timed.IsCompleted);

        Frame();
        Assert.True(scene.IsCompleted && timed.IsCompleted);
        // At 0.15 s the delay has not passed, so the box is untouched.
        Run(0.15f);
        Assert.Equal(Vector3.one, box.localScale);
        Run(0.2f);
        // By 0.35 s it is mid-animation, and its scale lies between 0.1 and 0.9.
        Assert.InRange(box.localScale.x, 0.1f, 0.9f);
        Assert.Empty(gm.PlayerData.CompletedTutorials);
        // The finished animation is the last open step, so the tutorial is recorded then.
        Run(0.2f);
        Assert.Equal(Vector3.one, box.localScale);
        Assert.True(animation.IsCompleted);
        Assert.Equal(new[] { "Arena" }, gm.PlayerData.CompletedTutorials);
    }

    [Fact]
    public void BubbleStep_WriterTypesEachMessage_SkippingFillsTheText()
    {
        var gm = Boot();
        var bubble = new GameObject("Bubble");
        // The bubble is assembled inactive so the controller wakes with its Text and Writer
        // present.
        bubble.SetActive(false);
        var label = new GameObject("Label");
        label.transform.SetParent(bubble.transform);
        var text = label.AddComponent<Text>();
        var writer = label.AddComponent<Writer>();
        var controller = bubble.AddComponent<TutorialBubbleController>();
        bubble.SetActive(true);
        var t = Tutorial<Tutorial>("Talk", "Talk");
        // The first message is a localization key; "Hi" is shown as written.
        Step<TutorialBubbleTutorialComponent>(t, ("_messages", new[] { "get_guide_shop", "Hi" }), ("_tutorialBubbleController", controller));
        t.gameObject.SetActive(true);

        Raise("Talk");
        // The Writer shows one character and hides the rest in a transparent color tag; 0.35 s
        // later "Get " is visible.
        Assert.Equal("G<color=#ffffff00>et this skin in the shop.</color>", text.text);
        Run(0.35f);
        Assert.StartsWith("Get <color=#ffffff00>", text.text);
        // A click while writing fills the whole message and stops the writer; the next click moves
        // on to the following message.
        controller.OnClickBubble();
        Assert.Equal("Get this skin in the shop.", text.text);
        Assert.False(writer.IsWriting);
        controller.OnClickBubble();
        Run(1.05f);
        Assert.Equal("H<color=#ffffff00>i</color>", text.text);
        // The tutorial completes only once the last message has been fully typed.
        Assert.Empty(gm.PlayerData.CompletedTutorials);
        Run(0.3f);
        Assert.Equal("Hi<color=#ffffff00></color>", text.text);
        Assert.Equal(new[] { "Talk" }, gm.PlayerData.CompletedTutorials);
    }

    [Fact]
    public void Elements_Toggle_Label_ArrowPulses_TesterOnT()
    {
        Boot();
        var hint = Scene.Add<TogglableTutorialElement>("Hint", ("_startEvent", "HintOn"), ("_completeEvent", "HintOff"));
        // There is no complete event; the entry maps the "Say" event to the text "Hello".
        var textLabel = Scene.Add<TutorialTextLabel>("Label", ("_startEvent", "Say"), ("_completeEvent", ""));
        var text = textLabel.gameObject.AddComponent<Text>();
        SetEntries(textLabel, "_textEntries", "Say", "Hello");
        Scene.Add<TutorialTester>("Tester", ("_tutorialEventName", "HintOn"));
        Scene.Add<UpdateManager>("Updates");
        var arrow = Scene.Add<TutorialArrow>("Arrow").transform;

        Frame();
        Assert.False(hint.gameObject.activeSelf);
        Raise("HintOn");
        Assert.True(hint.gameObject.activeSelf);
        Raise("HintOff");
        Assert.False(hint.gameObject.activeSelf);
        // Pressing T makes the tester raise HintOn, showing the hint again.
        SetKey(KeyCode.T, true);
        Frame();
        Assert.True(hint.gameObject.activeSelf);

        Run(1.1f);
        Raise("Say");
        Assert.Equal("Hello", text.text);
        // The arrow's scale is 1 − sin(5·time)·0.5 at the current time, checked to four decimals;
        // the next frame advances time and so changes the scale.
        float pulse = Mathf.Sin(Time.time * 5f) * 0.5f;
        Assert.Equal(1f - pulse, arrow.localScale.x, 4);
        Frame();
        Assert.NotEqual(1f - pulse, arrow.localScale.x, 4);
    }
}
