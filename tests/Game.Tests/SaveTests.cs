/*
 * Runs two checks on saving: a string-encryption round trip, and a local save that is written,
 * wiped from memory and read back. Parallel runs are switched off because the game keeps static
 * singletons.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps static singletons, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void EncryptedStringsDecryptToTheSameText()
    {
        // Mixes ASCII, digits, Hangul and 100 repeated characters, so the round trip covers
        // multi-byte text and longer input.
        string text = "LocalData 12345 레벨 " + new string('x', 100);
        string secret = AESPlayerPrefs.EncryptString(text);

        Assert.NotEqual(text, secret);
        Assert.Equal(text, AESPlayerPrefs.DecryptString(secret));
    }

    [Fact]
    public void TheLocalSaveKeepsTheGuestsBalances()
    {
        // Points GAME_DATA_PATH at a new temp directory named by a GUID, so no run shares save
        // files with another.
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));
        LocalDataManager manager = new GameObject("LocalDataManager").AddComponent<LocalDataManager>();
        manager.FirstInit();
        manager.Data.SetCoin(1234);
        manager.Data.SetCreditValue(-3);
        manager.Data.SetLevelClear(4);
        manager.SaveLocalData();

        // Clearing first means the asserted values must come from the saved data, not from memory.
        manager.ClearData();
        manager.LoadLocalData();

        Assert.Equal(1234, manager.Data.GetCoin());
        // After storing -3 the loaded credit is expected to be 7, and after clearing level 4 the
        // loaded level is expected to be 5.
        Assert.Equal(7, manager.Data.GetCredit());
        Assert.Equal(5, manager.Data.GetLevel());
    }
}
