/*
 * Covers the save file from start to finish: creating default data on the first start, loading an
 * existing save, the timed autosave, and deleting or keeping the file when the game quits. The
 * tests read Play.SaveFile from disk and check Play.Output for the log lines that tell a fresh
 * start from a load.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SaveTests
{
    [Fact]
    public void FirstStartSeedsTheItemsSavesThemAndOpensTheMenu()
    {
        Play.Start();
        // Six seconds let the first start create its data, write it to disk and load the menu.
        Play.Do("wait 6");

        Assert.Contains("NEW DATA CREATED", Play.Output.ToString());
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        string save = File.ReadAllText(Play.SaveFile);
        Assert.Contains("Test Bow", save);
        Assert.Contains("Test Dagger", save);
        Assert.Contains("Ranger", save);

        // A second boot object, as from loading the first scene again, goes and the first stays.
        MAIN_VAR first = MAIN_VAR.MV;
        SceneManager.LoadScene(0);
        Play.Do("wait 0.1");
        // The same MV reference shows the running instance was kept, and the single MAIN_VAR root
        // shows the new copy was removed.
        Assert.True(first != null && MAIN_VAR.MV == first);
        Assert.Single(Engine.Roots(), g => g.name == "MAIN_VAR");
    }

    [Fact]
    public void StartWithASaveLoadsItAndTheAutosaveKeepsChanges()
    {
        // The save is built with specialist upgrade 2 and 1500 gold so that the load can be
        // checked field by field.
        Play.Start(Play.SaveWith(2, ("gold", 1500)));

        Assert.Contains("LOADED SAVED DATA", Play.Output.ToString());
        Assert.Equal(1500, MAIN_VAR.GetAmountOfMaterial("gold"));
        Assert.Equal(2, MAIN_VAR.GetChosenSpecialist().upgrade);
        Assert.Equal(2, MAIN_VAR.wd.Count);

        MAIN_VAR.AddAmountOfMaterial("full moon", 4);
        // Waiting 5.1 seconds lets the autosave write the new material to disk.
        Play.Do("wait 5.1");
        Assert.Contains("full moon", File.ReadAllText(Play.SaveFile));
    }

    [Fact]
    public void HoldingXOverThreeSecondsDeletesTheSaveAndQuits()
    {
        Play.Start();
        // A 2.5 second hold falls short of the 3 seconds needed, so the save stays and the game
        // keeps running.
        Play.Do("hold X 2.5", "wait 0.5");
        Assert.True(File.Exists(Play.SaveFile));
        Assert.False(Application.quitRequested);

        Play.Do("hold X 3.1");
        Assert.False(File.Exists(Play.SaveFile));
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void EscapeQuitsAndKeepsTheSave()
    {
        Play.Start();
        // Escape quits without removing the save file.
        Play.Do("press Escape");
        Assert.True(Application.quitRequested);
        Assert.True(File.Exists(Play.SaveFile));
    }
}
