/*
 * Checks that PlayerPrefsX returns stored arrays and a Vector3 unchanged from a fresh temporary
 * prefs file, and that unset keys give arrays of the requested length filled with the given
 * default.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PlayerPrefsXTests
{
    [Fact]
    public void ArraysAndVectorsComeBackAndMissingKeysGiveTheirDefaults()
    {
        string file = Path.GetTempFileName();
        // The path is set before DeleteAll so that the wipe clears this test's file.
        PlayerPrefs.FilePath = file;
        PlayerPrefs.DeleteAll();
        PlayerPrefsX.SetIntArray("Upgrades", 1, 0, 3);
        PlayerPrefsX.SetFloatArray("Volumes", 0.5f, 0.25f);
        PlayerPrefsX.SetStringArray("EnemigosBestiario", "Brownie_Bosque", "", "Fairy_Hielo");
        PlayerPrefsX.SetBoolArray("Flags", true, false);
        PlayerPrefsX.SetVector3("Pos", new Vector3(1.5f, -2f, 3f));

        // All three stored entries come back although 13 is passed, so the length argument only
        // sizes a missing key.
        Assert.Equal(new[] { 1, 0, 3 }, PlayerPrefsX.GetIntArray("Upgrades", 0, 13));
        Assert.Equal(new[] { 0.5f, 0.25f }, PlayerPrefsX.GetFloatArray("Volumes", 0f, 2));
        Assert.Equal(new[] { "Brownie_Bosque", "", "Fairy_Hielo" }, PlayerPrefsX.GetStringArray("EnemigosBestiario", "", 47));
        Assert.Equal(new[] { true, false }, PlayerPrefsX.GetBoolArray("Flags"));
        Vector3 pos = PlayerPrefsX.GetVector3("Pos");
        Assert.Equal(new[] { 1.5f, -2f, 3f }, new[] { pos.x, pos.y, pos.z });
        Assert.Equal(new int[20], PlayerPrefsX.GetIntArray("EstrellasxNiveles", 0, 20));
        Assert.Equal(new[] { "", "" }, PlayerPrefsX.GetStringArray("SaveTorres", "", 2));
        File.Delete(file);
    }
}
