/*
 * Each test reloads the scene with seed 1 through Play.Load, runs the engine long enough for the
 * menu's opening moves, then presses buttons by name with Scene.Press and checks where panels and
 * buttons ended up. Because tweens land on their end values at once, positions are compared
 * exactly rather than with a tolerance. The engine, Time and Application.quitting are static, so
 * each test starts with a fresh load and removes any handler it added.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The main menu and what it leads to: options, how to play, quit.
public class MenuTests
{
    [Fact]
    public void MenuTitleAndButtonsMoveOnScreen()
    {
        Play.Load(1);
        MainMenuController mmc = Scene.Get<MainMenuController>();
        // Right after loading, the new game button is not yet at its on-screen spot, so the checks
        // after the run show the menu really moved it.
        Assert.NotEqual(mmc.newGameButtonOnScreenPos.position, mmc.newGameButton.position);

        Engine.Run(4.5f);

        Assert.Equal(mmc.badBeatPokerBgPos.position, mmc.badBeatPokerBg.position);
        Assert.Equal(mmc.newGameButtonOnScreenPos.position, mmc.newGameButton.position);
        Assert.Equal(mmc.optionsButtonOnScreenPos.position, mmc.optionsButton.position);
        Assert.Equal(mmc.howToPlayButtonOnScreenPos.position, mmc.howToPlayButton.position);
        Assert.Equal(mmc.quitButtonOnScreenPos.position, mmc.quitButton.position);
    }

    [Fact]
    public void MenuOptionsTurnMusicAndVibrationOffAndGoBack()
    {
        Play.Load(1);
        OptionsController oc = Scene.Get<OptionsController>();
        MainMenuController mmc = Scene.Get<MainMenuController>();
        AudioController ac = Scene.Get<AudioController>();
        Engine.Run(4.5f);

        // Press returns what the game said, and "" means the options button printed nothing.
        Assert.Equal("", Scene.Press("OptionsButton"));
        Engine.Run(2);
        Assert.Equal(oc.optionsPanelOnscreenPos.position, oc.mMOptionsPanel.position);
        Assert.Equal("music off", oc.mMMusicButtonText.text);

        Scene.Press("MMMusicButton");
        Scene.Press("MMVibrationButton");
        // One press of the music button mutes it and flips its label to the action now offered;
        // the second press brings the volume back to exactly 0.6.
        Assert.Equal(0f, ac.music.volume);
        Assert.Equal("music on", oc.mMMusicButtonText.text);
        Assert.False(oc.vibrationOn);
        Assert.Equal("vibration on", oc.mMVibrationText.text);
        Scene.Press("MMMusicButton");
        Assert.Equal(0.6f, ac.music.volume);

        Scene.Press("MMOptionsBackButton");
        Engine.Run(3);
        // The off-screen target is compared as a value of its own, while on-screen targets are
        // read through .position.
        Assert.Equal(oc.optionsPanelOffscreenPos, oc.mMOptionsPanel.position);
        Assert.Equal(mmc.optionsButtonOnScreenPos.position, mmc.optionsButton.position);
    }

    [Fact]
    public void HowToPlayShowsTheHandsPanelAndGoesBack()
    {
        Play.Load(1);
        HowToPlayController htpc = Scene.Get<HowToPlayController>();
        MainMenuController mmc = Scene.Get<MainMenuController>();
        Engine.Run(4.5f);

        Scene.Press("HowToPlayButton");
        Engine.Run(5.5f);
        Assert.True(htpc.howToPlayScreen.activeSelf);
        Assert.Equal(htpc.backButtonOnScreenPos.position, htpc.backButton.position);
        // While how-to-play is open, the main menu buttons stay away from their on-screen spots.
        Assert.NotEqual(mmc.newGameButtonOnScreenPos.position, mmc.newGameButton.position);

        Scene.Press("HandsButton");
        Engine.Run(3.5f);
        Assert.Equal(htpc.handsPanelOnScreenPos.position, htpc.handsPanel.position);
        Scene.Press("HandsBackButton");
        Engine.Run(4.5f);
        Assert.Equal(htpc.handsPanelOffScreenPos, htpc.handsPanel.position);

        Scene.Press("HTPBackButton");
        Engine.Run(6);
        Assert.False(htpc.howToPlayScreen.activeSelf);
        Assert.Equal(mmc.newGameButtonOnScreenPos.position, mmc.newGameButton.position);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Play.Load(1);
        bool quit = false;
        System.Action quitting = () => quit = true;
        Application.quitting += quitting;
        Engine.Run(4.5f);

        Scene.Press("QuitButton");
        // Quitting is not immediate: the event fires only after further frames, within 1.1 s, and
        // the handler is taken off again because the event is static and would outlive this test.
        Assert.False(quit);
        Engine.Run(1.1f);
        Application.quitting -= quitting;

        Assert.True(quit);
    }
}
