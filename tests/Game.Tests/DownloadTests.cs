/*
 * Tests the asset bundle download: the completion and progress callbacks, the bundles saved to
 * persistentDataPath, and reading assets from them. It also checks that a bundle already current
 * is skipped, that a stale one is fetched again, and that the download fails with the server down.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DownloadTests
{
    public DownloadTests() { TestSetup.Boot(); }

    /// <summary>
    /// Runs one download and collects the log lines starting with SAVE, one for each bundle
    /// written; it pumps up to 60 frames and returns null if the completion callback never fires.
    /// </summary>
    static bool? Download(List<string> saved)
    {
        bool? done = null;
        Application.LogCallback onLog = (text, stack, type) => { if (text.StartsWith("SAVE")) saved.Add(text); };
        Application.logMessageReceived += onLog;
        UAssetBundleManager.SetCompleteCallback(ok => done = ok);
        UAssetBundleManager.DownAsset(true);
        for (int i = 0; i < 60 && done == null; i++) EngineHost.Frame();
        // The log handler is removed here so that later logs do not land in this list.
        Application.logMessageReceived -= onLog;
        return done;
    }

    [Fact]
    public void BundlesDownloadOnceAndServeTheirAssets()
    {
        var progress = new List<int>();
        UAssetBundleManager.SetProgressCallback((percent, label) => progress.Add(percent));
        var saved = new List<string>();
        Assert.True(Download(saved));
        // A first download writes 3 bundles, and two of them are checked by file name.
        Assert.Equal(3, saved.Count);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "1.0_$items")));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "1.0_$shared")));
        Assert.NotEmpty(progress);

        GameObject label = UAssetBundleManager.GetAsset<GameObject>("$items/CoinLabel");
        Assert.Equal("coin from a bundle", label.GetComponent<Text>().text);
        Assert.Equal("金币包\n", UAssetBundleManager.GetAsset<TextAsset>("$items/readme").text);
        Assert.Null(UAssetBundleManager.GetAsset<GameObject>("$items/NoSuchAsset"));

        // the same version again downloads nothing
        saved.Clear();
        Assert.True(Download(saved));
        Assert.Empty(saved);

        // a bundle that an earlier update left out of date is fetched again
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "1.0_$items"), "an older bundle");
        // With the items file overwritten by other content, only that bundle downloads again, and
        // its assets still read correctly.
        Assert.True(Download(saved));
        Assert.Contains(saved, s => s.EndsWith("1.0_$items"));
        Assert.DoesNotContain(saved, s => s.EndsWith("1.0_$shared"));
        Assert.Equal("金币包\n", UAssetBundleManager.GetAsset<TextAsset>("$items/readme").text);
    }

    [Fact]
    public void WithTheServerDownTheDownloadFailsAfterItsRetries()
    {
        TestSetup.WithServerDown(() => Assert.False(Download(new List<string>())));
    }
}
