// The start: the engine's part for one level scene, built in code as Unity would load it, flown
// one second a frame; then each line of input presses a button.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class LevelScene
{
    /// <summary>
    /// Makes one GameObject per component and wires each into the UIManager's fields. It then hands
    /// the list to Engine.Load, which destroys the components of any earlier Build before sending
    /// Awake and then Start, so each call gives a fresh level.
    /// </summary>
    public static UIManager Build(bool challenge)
    {
        // Set before Engine.Load so that Awake and Start already see the chosen mode. Because it
        // is static, it otherwise keeps the value from the previous Build.
        ChangeScene.isDiff = challenge;
        var scene = new List<GameObject>();
        // Every component gets its own GameObject, and only objects added to scene receive
        // Engine's messages.
        T Add<T>() where T : Component, new()
        {
            var gameObject = new GameObject();
            scene.Add(gameObject);
            return gameObject.AddComponent<T>();
        }
        var ui = Add<UIManager>();
        ui.frisbe = Add<Frisbee>();
        ui.lastTarget = Add<Transform>();
        // Main moves the frisbee 1 per frame, so it reaches this target at x 40 in the 40th frame
        // unless the game ends first.
        ui.lastTarget.position.x = 40;
        ui.title = Add<RectTransform>().gameObject;
        ui.tapToStartText = Add<TextMeshProUGUI>();
        ui.levelNum = Add<RectTransform>();
        ui.sliderRectTransform = Add<RectTransform>();
        ui.sliderRectTransform.rect.height = 30;
        ui.progressSlider = ui.sliderRectTransform.gameObject.AddComponent<Slider>();
        ui.timerSlider = Add<RectTransform>();
        ui.timerSlider.rect.height = 30;
        ui.TimerSlider = ui.timerSlider.gameObject;
        ui.TimerSlider.AddComponent<Slider>();
        ui.panel = Add<RectTransform>();
        ui.fadeout = Add<FadeOut>();
        // FadeOut looks up the CanvasGroup on its own GameObject every frame, so the CanvasGroup
        // must be added to this object.
        ui.fadeout.gameObject.AddComponent<CanvasGroup>();
        ui.textInput = Add<TMP_InputField>();
        ui.playerTeamName = Add<Text>();
        ui.enemyTeamName = Add<Text>();
        ui.home = Add<RectTransform>().gameObject;
        ui.videoLevel = Add<RectTransform>().gameObject;
        ui.startButton = Add<RectTransform>().gameObject;
        ui.ChallengeLevel = Add<RectTransform>().gameObject;
        ui.HintTxt = Add<Text>();
        ui.NewIamge = Add<RectTransform>().gameObject;
        ui.home.SetActive(false);
        ui.videoLevel.SetActive(false);
        ui.ChallengeLevel.SetActive(false);
        Add<GameManager>();
        Add<UIAnimation>();
        Add<SoundManager>().bgMusic = Add<AudioSource>();
        Engine.Load(scene);
        return ui;
    }

    public static void Main(string[] args)
    {
        var ui = Build(args.Length > 0 && args[0] == "challenge");
        Console.WriteLine("Hint: " + ui.HintTxt.text);
        var timer = ui.TimerSlider.GetComponent<Slider>();
        for (int second = 1; !ui.frisbe.CheckCollisionStatus() && !GameManager.Instance.gameEnded; second++)
        {
            ui.frisbe.transform.position.x += 1;
            Engine.Frame(1);
            // Nothing detects collisions here, so the hit is sent by hand once the frisbee reaches
            // the target.
            if (ui.frisbe.transform.position.x >= ui.lastTarget.position.x)
            {
                ui.frisbe.gameObject.SendMessage("OnCollisionEnter");
            }
            if (second % 5 == 0)
            {
                Console.WriteLine(second + "s: progress " + ui.progressSlider.value + ", timer " + timer.value);
            }
        }
        Console.WriteLine((GameManager.Instance.gameEnded ? "Level lost" : "Target reached") + " at progress " + ui.progressSlider.value);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The line splits into at most two parts, the method name and the rest of the line
            // with its spaces kept, so a name like Red Hawks stays whole.
            var words = line.Split(' ', 2);
            if (words[0] == "UpdateName")
            {
                ui.textInput.text = words[1];
            }
            // No arguments are passed, so input can only call UIManager's public methods that take
            // no parameters.
            typeof(UIManager).GetMethod(words[0]).Invoke(ui, null);
        }
    }
}
