/*
 * Checks that LocalStorage writes a value as JSON text into a PlayerPrefs string, reads it back as
 * the requested type and removes it on Delete.
 */
using Assets.Main.src.app.storage;
using UnityEngine;
using Xunit;

public class LocalStorageTests : Player
{
    [Fact]
    public void KeepsJsonValuesInThePrefs()
    {
        Start();
        LocalStorage.Instance.Set("best", new[] { 7, 3 });

        Assert.Equal("[7,3]", PlayerPrefs.GetString("best"));
        Assert.Equal(new[] { 7, 3 }, LocalStorage.Instance.Get<int[]>("best"));
        Assert.True(LocalStorage.Instance.Exists("best"));
        LocalStorage.Instance.Delete("best");
        Assert.False(LocalStorage.Instance.Exists("best"));
    }
}
