/*
 * Checks the ad event order across the menu and level-select flow, the explosion effect and its
 * single-instance rule, whether a renderer is visible from a camera, and the demo in-app purchase
 * handler. Each case begins with TestGame.Start, which restores the scripts' static fields and
 * replaces the captured console output. AdLines reads only that fresh output.
 */
using System.Linq;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HelperAndAdTests
{
    /// <summary>
    /// Keeps the first word of each logged "H…Loaded/Opened/Closed event" line, in output order,
    /// joined by commas; "HandleAdLoaded event received." becomes "HandleAdLoaded".
    /// </summary>
    static string AdLines()
    {
        return string.Join(",", Regex.Matches(TestGame.Output.ToString(), @"H\w*(Loaded|Opened|Closed) event").Select(m => m.Value.Split(' ')[0]));
    }

    /// <summary>
    /// Taps Play to reach the level select, then the first level frame. The one-second waits let
    /// each scene load before the next tap.
    /// </summary>
    static void MenuPlayAndPick()
    {
        Player.Wait(1);
        Player.Tap("pb_fun_a0");
        Player.Wait(1);
        Player.Tap("LevelOne:1");
        Player.Wait(1);
    }

    [Fact]
    public void TheMenuLoadsAnInterstitialPickingALevelShowsItAndPlayReloadsTheBanner()
    {
        TestGame.Start();
        MenuPlayAndPick();
        // Expected order: banner loaded, interstitial loaded, banner loaded again, then the
        // interstitial opened and closed.
        Assert.Equal("HandleAdLoaded,HLoaded,HandleAdLoaded,HandleInterstitialOpened,HandleInterstitialClosed", AdLines());

        TestGame.Start();
        // The flag is set after start but before the menu opens. With a value of 99, only the two
        // banner loads appear and no interstitial events are logged.
        PlayerPrefs.SetInt("AdsWorkFlag", 99);
        MenuPlayAndPick();
        Assert.Equal("HandleAdLoaded,HandleAdLoaded", AdLines());

        TestGame.Start();
        // Raising the show flag this early only logs the not-ready message.
        StartScript.InterstitialShowFlag = true;
        Player.Wait(0.1f);
        Assert.Contains("Interstitial is not ready yet.", TestGame.Output.ToString());
    }

    [Fact]
    public void ExplosionSpawnsTheFireEffectThereUntilItsLifetimeEnds()
    {
        TestGame.Start();
        Player.Wait(0.5f);
        var fire = new GameObject("fire", typeof(ParticleSystem), typeof(Renderer));
        // The 0.5-second start lifetime decides how long the spawned clone lives. Registering the
        // prefab as "fire" makes the clone appear as "fire(Clone)".
        fire.GetComponent<ParticleSystem>().startLifetime = 0.5f;
        EnginePlayer.RegisterPrefab("fire", fire);
        var holder = new GameObject("effects");
        // The holder stays inactive while the component is added, so fireEffect is set before
        // activation runs. Activation then sets Instance and moves the fire renderer to layer
        // "Galaxy", order -50.
        holder.SetActive(false);
        var effects = holder.AddComponent<SpecialEffectsScript>();
        effects.fireEffect = fire.GetComponent<ParticleSystem>();
        holder.SetActive(true);
        Assert.Same(effects, SpecialEffectsScript.Instance);
        Assert.Equal("Galaxy", fire.GetComponent<Renderer>().sortingLayerName);
        Assert.Equal(-50, fire.GetComponent<Renderer>().sortingOrder);

        effects.Explosion(new Vector3(1, 2, 3));
        GameObject spawned = GameObject.Find("fire(Clone)");
        Assert.Equal(new Vector3(1, 2, 3), spawned.transform.position);
        // The clone still exists at 0.4 s and is gone by 0.6 s, just past its 0.5 s lifetime.
        Player.Wait(0.4f);
        Assert.True(TestGame.Active("fire(Clone)"));
        Player.Wait(0.2f);
        Assert.False(TestGame.Active("fire(Clone)"));

        // A second instance logs the duplicate warning, and the later one becomes Instance.
        var second = new GameObject("effects2");
        second.SetActive(false);
        second.AddComponent<SpecialEffectsScript>().fireEffect = effects.fireEffect;
        second.SetActive(true);
        Assert.Contains("Multiple instances of SpecialEffectsHelper!", TestGame.Output.ToString());
        Assert.Same(second.GetComponent<SpecialEffectsScript>(), SpecialEffectsScript.Instance);
    }

    [Fact]
    public void ARendererIsVisibleFromACameraWhenItsBoundsMeetTheFrustum()
    {
        TestGame.Start();
        Camera cam = new GameObject("cam", typeof(Camera)).GetComponent<Camera>();
        Renderer box = new GameObject("box", typeof(Renderer)).GetComponent<Renderer>();
        bool At(float x, float y, float z)
        {
            box.transform.position = new Vector3(x, y, z);
            return box.IsVisibleFrom(cam);
        }
        // With the camera as created, a box 10 ahead is seen. Boxes behind it, 20 to the side or
        // 2000 ahead are not, while one 3.5 to the side still meets the frustum.
        Assert.True(At(0, 0, 10));
        Assert.False(At(0, 0, -10));
        Assert.False(At(20, 0, 10));
        Assert.True(At(3.5f, 0, 10));
        Assert.False(At(0, 0, 2000));

        // An orthographic size of 2 gives a half-height of 2, and the 90° pitch makes the camera
        // look down. A box below at z 1.5 is seen, at z 3 it is not, and above the camera it is
        // not.
        cam.orthographic = true;
        cam.orthographicSize = 2;
        cam.transform.eulerAngles = new Vector3(90, 0, 0);
        Assert.True(At(0, -5, 1.5f));
        Assert.False(At(0, -5, 3f));
        Assert.False(At(0, 5, 0));
    }

    /// <summary>
    /// Stub result that counts FinishPurchase calls and always reports the test product id.
    /// </summary>
    class Purchase : IInAppPurchaseResult
    {
        public int Finished;
        public void FinishPurchase() { Finished++; }
        public string ProductId { get { return "android.test.purchased"; } }
    }

    [Fact]
    public void OnlyTheTestSkuIsAValidPurchaseAndAFinishedPurchaseIsFinished()
    {
        IInAppPurchaseHandler handler = new GoogleMobileAdsDemoHandler();
        // Only the test SKU is accepted, and null is rejected. Finishing a purchase calls
        // FinishPurchase exactly once.
        Assert.True(handler.IsValidPurchase("android.test.purchased"));
        Assert.False(handler.IsValidPurchase("android.test.canceled"));
        Assert.False(handler.IsValidPurchase(null));
        Assert.Null(handler.AndroidPublicKey);
        var result = new Purchase();
        handler.OnInAppPurchaseFinished(result);
        Assert.Equal(1, result.Finished);
    }
}
