/*
 * Exercises the menus, the save store, audio, pause and the end screens, both through whole scenes
 * and through single components. Each test loads a scene or builds objects with the Scenes
 * helpers, drives them with Host.Frame and simulated input, then checks scene names, active panels
 * and the values SimpleDB holds. The base constructor has already deleted the save file, so every
 * test starts without stored progress.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void TitleLoadsTheMainMenuOnAnyKeyOrButton()
    {
        // The scene is stepped two frames and confirmed still on Presentation before the mouse
        // press, and that single press switches to MainMenu.
        SceneManager.LoadScene("Presentation");
        Host.Frame(2);
        Assert.Equal("Presentation", Scene);
        Scenes.Press(KeyCode.Mouse0);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MainMenuSwapsPanelsAndNewGameResetsTheSave()
    {
        SceneManager.LoadScene("MainMenu");
        Host.Frame();
        MainMenu menu = Scenes.Menu;
        // Each menu method swaps which panel is active, and the asserts check that opening one
        // panel hides the main panel rather than stacking on it.
        menu.openOptions();
        Assert.True(menu.optionsMenu.activeSelf && !menu.mainMenu.activeSelf);
        menu.closeOptions();
        menu.PlayOption();
        Assert.True(menu.newGame.activeSelf && !menu.mainMenu.activeSelf && !menu.optionsMenu.activeSelf);
        menu.Back();
        Assert.True(menu.mainMenu.activeSelf && !menu.newGame.activeSelf);

        // A non-default checkpoint is written first so that NewGame is seen to replace it: both
        // the in-memory fields and a fresh LoadGame read back (0, 5, 0).
        SimpleDB.DBinstance.SaveCheckPoint(1, 2, 3);
        menu.NewGame();
        SimpleDB db = SimpleDB.DBinstance;
        Assert.Equal("MainGame", Scene);
        Assert.Equal((0, 5, 0), (db.currentCheckpoint, db.currentHP, db.currentCrystals));
        db.LoadGame();
        Assert.Equal((0, 5, 0), (db.currentCheckpoint, db.currentHP, db.currentCrystals));
    }

    [Fact]
    public void ContinueLoadsWhatIsStoredWithoutWritingAndQuitQuits()
    {
        SceneManager.LoadScene("MainMenu");
        Host.Frame();
        SimpleDB.DBinstance.SaveCheckPoint(1, 3, 2);
        bool quit = false;
        // Application.quitting is the probe for QuitGame, and Continue is still called afterwards
        // and still loads MainGame.
        Application.quitting += () => quit = true;
        Scenes.Menu.QuitGame();
        Scenes.Menu.Continue();
        SimpleDB db = SimpleDB.DBinstance;
        Assert.True(quit);
        Assert.Equal("MainGame", Scene);
        // The stored (1, 3, 2) comes back unchanged, so Continue reads the save instead of
        // resetting it.
        Assert.Equal((1, 3, 2), (db.currentCheckpoint, db.currentHP, db.currentCrystals));
    }

    [Fact]
    public void OptionsStartFromPrefsApplyToEverySoundAndAreSaved()
    {
        // Prefs are set before the scene loads so that Options picks them up when it starts.
        PlayerPrefs.SetFloat("volume", 0.5f);
        PlayerPrefs.SetInt("muted", 1);
        SceneManager.LoadScene("MainMenu");
        Host.Frame();
        Options options = Scenes.Options;
        Sound[] sounds = AudioManager.AudioInstance.sounds;
        Assert.False(options.gameObject.activeSelf);
        Assert.True(options.volumeMute.isOn);
        Assert.Equal(0.5f, options.volumeSlider.value);
        // Every source's volume is asserted at 0.8 times the slider value, so 0.5 gives 0.4 here
        // and 0.25 gives 0.2 below, while the mute toggle maps straight onto every source's mute.
        Assert.All(sounds, s => Assert.Equal(0.4f, s.source.volume, 3));
        Assert.All(sounds, s => Assert.True(s.source.mute));

        options.volumeSlider.value = 0.25f;
        options.volumeMute.isOn = false;
        Assert.All(sounds, s => Assert.Equal(0.2f, s.source.volume, 3));
        Assert.All(sounds, s => Assert.False(s.source.mute));
        options.volumeMute.isOn = true;
        Assert.All(sounds, s => Assert.True(s.source.mute));
        // PlayerPrefs hold the latest slider and toggle values, 0.25 and muted, so each change is
        // saved as it is made.
        Assert.Equal((0.25f, 1), (PlayerPrefs.GetFloat("volume"), PlayerPrefs.GetInt("muted")));
    }

    [Fact]
    public void OneAudioManagerPlaysSoundsByName()
    {
        SceneManager.LoadScene("MainMenu");
        // The instance is captured right after the load call, before any frame runs.
        AudioManager first = AudioManager.AudioInstance;
        Host.Frame();
        SceneManager.LoadScene("MainGame");
        Host.Frame(2);
        // MainGame carries its own AudioManager; Scenes.Audio being null after two frames while
        // the first instance is still AudioInstance shows the duplicate is removed and the menu's
        // one kept.
        Assert.True(Scenes.Audio == null && first != null);
        Assert.Same(first, AudioManager.AudioInstance);
        Assert.True(Sound("Theme").isPlaying);

        // An unknown name is played first, and the test requires only that it does not stop the
        // later Sword play and that Healing stays silent.
        first.Play("Nothing");
        first.Play("Sword");
        Assert.True(Sound("Sword").isPlaying);
        Assert.False(Sound("Healing").isPlaying);
    }

    [Fact]
    public void ProgressIsSeededOnceThenOverwrittenAndLoaded()
    {
        SceneManager.LoadScene("MainMenu");
        SimpleDB db = SimpleDB.DBinstance;
        Host.Frame();
        Assert.True(db != null);
        // The menu scene has already seeded the store, so CreateDB with 7s leaves the stored (0,
        // 5, 0) alone, whereas SaveCheckPoint and NewCharacter overwrite it.
        db.CreateDB(7, 7, 7);
        db.LoadGame();
        Assert.Equal((0, 5, 0), (db.currentCheckpoint, db.currentHP, db.currentCrystals));
        db.SaveCheckPoint(1, 4, 2);
        db.LoadGame();
        Assert.Equal((1, 4, 2), (db.currentCheckpoint, db.currentHP, db.currentCrystals));
        db.NewCharacter(0, 5, 0);
        db.LoadGame();
        Assert.Equal((0, 5, 0), (db.currentCheckpoint, db.currentHP, db.currentCrystals));
    }

    [Fact]
    public void EscapePausesBacksOutOfOptionsThenResumesAndQuitGoesToTheMenu()
    {
        NewGame();
        Scenes.Press(KeyCode.Escape);
        Assert.True(PauseMenu.gamePaused && Scenes.PausePanel.activeSelf);
        // With timeScale at 0, holding D for a frame leaves the player's x velocity at 0.
        Assert.Equal(0, Time.timeScale);
        Input.SetKey(KeyCode.D, true);
        Host.Frame();
        Assert.Equal(0, Body(Scenes.Player).velocity.x);
        Input.SetKey(KeyCode.D, false);

        Scenes.Pause.openOptions();
        // Escape is layered: with options open it only closes options and the game stays paused,
        // and the next Escape resumes with timeScale back to 1.
        Scenes.Press(KeyCode.Escape);
        Assert.True(PauseMenu.gamePaused && Scenes.PausePanel.activeSelf && !Scenes.Pause.optionsMenu.activeSelf);
        Scenes.Press(KeyCode.Escape);
        Assert.False(PauseMenu.gamePaused || Scenes.PausePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // Quitting from pause must clear the static gamePaused flag and restore timeScale, since
        // both outlive the scene change.
        Scenes.Press(KeyCode.Escape);
        Scenes.Pause.QuitGame();
        Assert.Equal("MainMenu", Scene);
        Assert.False(PauseMenu.gamePaused);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheEndShowsTheCreditsWithInputOffThenRestartsOrGoesBack()
    {
        NewGame();
        GameObject end = Scenes.Box("End", 20, 1, 1, 2);
        GameObject screen = Scenes.Sleep(Scenes.Make("EndScreen")), credits = Scenes.Sleep(Scenes.Make("Credits"));
        Scenes.Add<Animator>(credits);
        // EndGame's screen and credits fields are filled by name, and Wake starts the newly added
        // scripts before the player touches the trigger.
        EndGame endGame = Scenes.Add<EndGame>(end, "EndScreen", screen, "Credits", credits);
        Scenes.Wake();
        Scenes.Touch(Scenes.Player, end);
        Assert.True(EndGame.onCredits && screen.activeSelf && credits.activeSelf && Anim(credits).GetBool("CreditsBegin"));
        // While the credits run, Escape is ignored and the pause menu stays closed.
        Scenes.Press(KeyCode.Escape);
        Assert.False(PauseMenu.gamePaused);

        // Restart reloads MainGame from the save, so the stored HP of 2 is what the player has
        // afterwards, and the static onCredits flag is cleared.
        SimpleDB.DBinstance.SaveCheckPoint(1, 2, 0);
        endGame.Restart();
        Host.Frame();
        Assert.Equal("MainGame", Scene);
        Assert.False(EndGame.onCredits);
        Assert.Equal(2, HP(Scenes.Player).sendHP());
        endGame.MainMenu();
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void DigitValidatorTakesOnlyDigits()
    {
        var validator = ScriptableObject.CreateInstance<TMP_DigitValidator>();
        string text = "1";
        int pos = 1;
        // Validate returns the character it accepts, or 0 to reject it; an accepted digit is
        // inserted at pos and pos moves past it, giving "12" and 2.
        Assert.Equal((char)0, validator.Validate(ref text, ref pos, 'a'));
        Assert.Equal('2', validator.Validate(ref text, ref pos, '2'));
        Assert.Equal(("12", 2), (text, pos));
    }

    [Fact]
    public void PhoneValidatorFormatsTenDigitsAndStopsThere()
    {
        var validator = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
        string text = "";
        int pos = 0;
        // The x is dropped, the first ten digits fill the (###) ###-#### pattern to 14 characters
        // with pos at the end, and the eleventh digit is refused.
        foreach (char c in "123x45678901") validator.Validate(ref text, ref pos, c);
        Assert.Equal(("(123) 456-7890", 14), (text, pos));
    }

    [Fact]
    public void DropdownSampleShowsBothValuesOrAnError()
    {
        GameObject o = Scenes.Make("Sample");
        TMP_Dropdown plain = Scenes.Add<TMP_Dropdown>(o), withPlaceholder = Scenes.Add<TMP_Dropdown>(o);
        TextMeshProUGUI text = Scenes.Add<TextMeshProUGUI>(o);
        var sample = Scenes.Add<DropdownSample>(o, "text", text, "dropdownWithoutPlaceholder", plain, "dropdownWithPlaceholder", withPlaceholder);
        // A value of -1 on the placeholder dropdown means nothing is picked, which gives the
        // error; once both have values, the text lists the plain dropdown's value first, then the
        // placeholder one.
        withPlaceholder.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
        plain.value = 1;
        withPlaceholder.value = 0;
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n1 - 0", text.text);
    }

    [Fact]
    public void PlayShowsTheGameAndHidesTheMenuCloseQuits()
    {
        GameObject level = Scenes.Make("Level");
        Canvas menu = Scenes.Add<Canvas>(Scenes.Make("Menu"));
        // PlayButton's objects and menu fields are set by name; after Wake and a frame the listed
        // level object is hidden until Play shows it and hides the menu canvas.
        var button = Scenes.Add<PlayButton>(Scenes.Make("Button"), "objects", new[] { level }, "menu", menu);
        Scenes.Wake();
        Host.Frame();
        Assert.False(level.activeSelf);
        button.Play();
        Assert.True(level.activeSelf && !menu.gameObject.activeSelf);
        bool quit = false;
        Application.quitting += () => quit = true;
        button.Close();
        Assert.True(quit);
    }

    [Fact]
    public void ResetLoadsSampleSceneAndGameManagerKeepsOneInstance()
    {
        SceneManager.LoadScene("MainMenu");
        Host.Frame();
        GameManager first = GameManager.instance;
        SceneManager.LoadScene("MainGame");
        Host.Frame(2);
        // MainGame's own GameManager is gone (Scenes.Manager is null) while the menu's instance is
        // still GameManager.instance.
        Assert.True(first != null && Scenes.Manager == null);
        Assert.Same(first, GameManager.instance);
        // Reset is invoked by SendMessage and loads SampleScene, and the first manager survives
        // that load too.
        Scenes.Add<ResetScene>(Scenes.Make("Reset")).SendMessage("Reset");
        Assert.Equal("SampleScene", Scene);
        Assert.True(first != null);
    }
}
