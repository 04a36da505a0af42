/*
 * Drives offer-wall tokens, the update bonus, Android and iOS purchases and refunds, local promo
 * banners, the Android banner's screen split and per-platform achievement names, then checks token
 * totals, PlayerPrefs keys and the open window's message. Tests that make web requests wrap their
 * body in Servers, which starts a local server on a free port, points UNITY_WWW_HOST at it, and
 * clears the variable on dispose. StepUntil advances frames until a condition holds or fails the
 * test after ten real seconds. StartAds waits for the ad config to load, and NextPromo advances
 * the promo rotation by one. Each test expects the player to start with six tokens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class OffersPurchasesAdsTests : Scene
	{
		/// <summary>
		/// Shared prefix of every store product id these tests send; each product name is appended
		/// to it.
		/// </summary>
		const string Stem = "com.renrorel.amonsteratemyhomework.";

		// The servers' stand-in on a free port, the game's requests pointed at it; disposing stops it.
		sealed class Servers : IDisposable
		{
			/// <summary>
			/// Created in the constructor and owned by this instance until Dispose stops it.
			/// </summary>
			readonly ServerStandIn server;

			public Servers()
			{
				// The port is picked first so that the same number goes to the server and to the
				// host variable the game's requests read.
				int port = ServerStandIn.FreePort();
				server = new ServerStandIn(port);
				Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "127.0.0.1:" + port);
			}

			public void Dispose()
			{
				server.Dispose();
				// Clearing the variable stops later tests from sending requests to a server that
				// has already stopped.
				Environment.SetEnvironmentVariable("UNITY_WWW_HOST", null);
			}
		}

		// Steps frames until the condition holds, for at most ten seconds of real time.
		static void StepUntil(Func<bool> done)
		{
			Stopwatch clock = Stopwatch.StartNew();
			// The condition is checked before any step, so a condition that already holds takes no
			// frames. Each pass adds 0.05 s of game time and sleeps 2 ms of real time.
			while (!done() && clock.Elapsed.TotalSeconds < 10)
			{
				Engine.Step(0.05f);
				System.Threading.Thread.Sleep(2);
			}
			// Checked again after the loop, so a timeout fails the test instead of returning
			// quietly.
			Assert.True(done());
		}

		/// <summary>
		/// Makes an object that carries only T and returns that component, so one part's fields can
		/// be wired to another's.
		/// </summary>
		static T Part<T>(string name) where T : Component
		{
			return Make(name, typeof(T)).GetComponent<T>();
		}

		[Fact]
		public void EarnTokensByOffers_TapjoyOffersThenTheTokenServerCreditsWhatItAnswers()
		{
			using (new Servers())
			{
				CurrencyManager tokens = CurrencyManager.GetInstance();
				GameObject button = Make("EarnMoreTokensButton", typeof(EarnMoreTokensButton));
				Engine.Step(0.05f);
				Tap(button);
				// The connection records each call as a method name and its arguments; the last
				// recorded call must be the one that shows the offers.
				List<(string method, object[] args)> calls = TapjoyManager.GetInstance().tapjoyConnectInstance.calls;
				Assert.Equal("showOffers", calls[calls.Count - 1].method);
				// The tap also marks a pending check, which the resume below clears.
				Assert.Equal(1, PlayerPrefs.GetInt("isCheckPurchases"));

				// an offer is done: the offer wall's server tells the token server; the player comes back to the game
				_ = new WWW("http://tokens.example/tapjoy_callback.php?snuid=" + tokens.GetUserId() + "&currency=5").text;
				// Resuming from pause starts the check with the token server, and the test waits
				// until the flag drops back to 0.
				tokens.OnApplicationPause(false);
				StepUntil(() => PlayerPrefs.GetInt("isCheckPurchases") == 0);
				// The 6 starting tokens plus the 5 the callback reported make 11.
				Assert.Equal(11, tokens.GetAmount());
				Assert.Equal("You've earned 5 Monster Tokens!", Message());
			}
		}

		[Fact]
		public void CurrencyManager_ImportsStoredThenHtml5TokensGivesTheUpdateBonusOnceAndChecksAtStart()
		{
			// The value under storedTokens is imported once: 20 plus the bonus of 6 gives 26, and
			// the key is left at -1.
			PlayerPrefs.SetInt("storedTokens", 20);
			Assert.Equal(26, CurrencyManager.GetInstance().GetAmount());
			Assert.Equal("Thanks for updating! We've given you a bonus 6 Monster Tokens, enjoy!", Message());
			Assert.Equal(-1, PlayerPrefs.GetInt("storedTokens"));

			// next start: the amount comes from "data", no second bonus; a pending check that the server answers "none"
			WindowSystem.GetInstance().closeWindow();
			// Destroying the manager makes the next GetInstance build a new one, as a fresh start
			// would, and it reads the amount back from saved data.
			UnityEngine.Object.Destroy(CurrencyManager.GetInstance().gameObject);
			// The pending flag is set before the new instance exists, so that instance's start
			// runs the check.
			PlayerPrefs.SetInt("isCheckPurchases", 1);
			using (new Servers())
			{
				CurrencyManager tokens = CurrencyManager.GetInstance();
				Assert.Equal(26, tokens.GetAmount());
				StepUntil(() => PlayerPrefs.GetInt("isCheckPurchases") == 0);
				// The server's answer credits nothing, so the amount stays at 26 and no window
				// opens.
				Assert.Equal(26, tokens.GetAmount());
				Assert.Null(Message());
			}
		}

		[Fact]
		public void AndroidPurchases_UnpaidUntilTheStoreSaysPaidAndNoBillingIsToldSo()
		{
			GameObject removeAds = Make("RemoveAdsButton", typeof(RemoveAdsButton));
			PurchaseTokensAndroidButton buy = Part<PurchaseTokensAndroidButton>("PurchaseTokensAndroidButton");
			buy.tokenDisplay = Part<TextDisplay>("tokens");
			buy.productId = Stem + "tokenstage1";
			Part<ButtonPriceAndroidLoaded>("ButtonPriceAndroidLoaded").buttons = new[] { buy };
			Engine.Step(0.05f);
			Assert.Equal(6, CurrencyManager.GetInstance().GetAmount());

			Tap(removeAds);
			// The tap only starts the purchase; the button stays active until the store reports
			// success.
			Engine.Run(0.2f);
			Assert.True(removeAds.active);
			IABAndroidManager.purchaseSucceeded(Stem + "removeads");
			// Success for the remove-ads product hides its button and stores removeAds = 1.
			Assert.False(removeAds.active);
			Assert.Equal(1, PlayerPrefs.GetInt("removeAds"));
			Assert.Equal("Ads have been removed!", Message());

			Tap(buy.gameObject);
			Engine.Run(0.2f);
			// The token purchase likewise credits nothing until the store reports it: 6 + 10 = 16
			// afterwards.
			Assert.Equal(6, CurrencyManager.GetInstance().GetAmount());
			IABAndroidManager.purchaseSucceeded(Stem + "tokenstage1");
			Assert.Equal(16, CurrencyManager.GetInstance().GetAmount());
			Assert.Equal("You have just purchased 10 Monster Tokens!", Message());

			// Once billing is reported unsupported, a tap after 1.1 s opens the unavailable
			// message instead of buying.
			IABAndroidManager.billingSupported(false);
			Engine.Run(1.1f);
			Tap(buy.gameObject);
			Assert.Equal("Sorry, In-App Billing is not currently available on this device.", Message());
		}

		[Fact]
		public void AndroidPurchaseManager_CreditsEachProductAndTakesRefundsBack()
		{
			Assert.Equal(6, CurrencyManager.GetInstance().GetAmount());
			// Creates the manager so that the purchase events below reach it.
			AndroidPurchaseManager.GetInstance();
			IABAndroidManager.purchaseSucceeded(Stem + "tokenstage2");
			Assert.Equal(56, CurrencyManager.GetInstance().GetAmount());
			Assert.Equal("You have just purchased 50 Monster Tokens!", Message());
			IABAndroidManager.purchaseSucceeded(Stem + "tokens10");
			// A product id the manager doesn't credit leaves the total at 56.
			Assert.Equal(56, CurrencyManager.GetInstance().GetAmount());

			IABAndroidManager.purchaseRefunded(Stem + "tokenstage2");
			// Refunding the 50-token stage takes 56 back to 6.
			Assert.Equal(6, CurrencyManager.GetInstance().GetAmount());
			IABAndroidManager.purchaseRefunded(Stem + "tokenstage1");
			// Refunding 10 from 6 ends at 0, not -4.
			Assert.Equal(0, CurrencyManager.GetInstance().GetAmount());
			Assert.Equal("Your purchase of 10 Monster Tokens has been refunded.", Message());
			PlayerPrefs.SetInt("removeAds", 1);
			IABAndroidManager.purchaseRefunded(Stem + "removeads");
			Assert.Equal(0, PlayerPrefs.GetInt("removeAds"));
			Assert.Equal("Your purchase of 'Remove Ads' has been refunded.", Message());
		}

		[Fact]
		public void IosStoreScreens_TokensLoadingDotsThenThePriceAndAGradeUnlockedById()
		{
			ButtonPriceLoaded store = Part<ButtonPriceLoaded>("ButtonPriceLoaded");
			PurchaseTokensButton buy = Part<PurchaseTokensButton>("PurchaseTokensButton");
			buy.tokenDisplay = Part<TextDisplay>("tokens");
			buy.priceDisplay = Part<TextDisplay>("price");
			store.buttons = new[] { buy };
			// The id list takes the button's own default productId, so the product update below
			// matches it.
			store.ids = new[] { buy.productId };
			store.displayGroup = Make("group").transform;
			store.displayGroup.position = new Vector3(100, 0, 0);
			Engine.Step(0.05f);
			Assert.Equal("10a", buy.tokenDisplay.displayText);
			// Before any product arrives the price shows loading dots that grow: one dot at first,
			// three after 0.45 s.
			Assert.Equal(".", buy.priceDisplay.displayText);
			Engine.Run(0.45f);
			Assert.Equal("...", buy.priceDisplay.displayText);

			store.SendMessage("updateProduct", new StoreKitProduct { productIdentifier = buy.productId, currencySymbol = "$", price = "0.99" });
			Engine.Run(1);
			Assert.Equal("$0.99", buy.priceDisplay.displayText);
			// A matching product writes its symbol and price into the button, and the display
			// group moves from x = 100 to 0.
			Assert.Equal(0, store.displayGroup.position.x);

			Make("DisplayAchievement", typeof(DisplayAchievement));
			// Grade 3's unlock writes the zone2 keys: the grade number is one more than the zone
			// index.
			UnlockAllLevelsPurchase.GetInstance().BuyUnlockGrade(3, buy.gameObject);
			UnlockAllLevelsPurchase.GetInstance().appPurchaseSuccess(new Hashtable { { "id", Stem + "unlockallgrade3" } });
			Assert.Equal(1, PlayerPrefs.GetInt("zone2_unlock"));
			Assert.Equal(1, PlayerPrefs.GetInt("zone2_unlockalllevels"));
		}

		static AdDisplayer StartAds(AdvertizingCenter ads)
		{
			ads.startAds();
			// addHash is set once the promo config has loaded, so every test that starts ads waits
			// for it.
			StepUntil(() => ads.addHash != null);
			return (AdDisplayer) UnityEngine.Object.FindObjectOfType(typeof(AdDisplayer));
		}

		// The next local promo, shown in place of the (absent) iAd banner.
		static string NextPromo(AdvertizingCenter ads)
		{
			// Enabling and then disabling moves the rotation one step; targetUrl holds the promo
			// that was picked.
			ads.enableAds();
			ads.disableAds();
			return ads.targetUrl;
		}

		[Fact]
		public void LocalAds_ConfigFromThePromoServerBannerShownTappedPausedAndStopped()
		{
			using (new Servers())
			{
				// Clears both recorded destinations so the later assertions see only this test's
				// taps.
				Application.openedURL = EtceteraBinding.webPage = null;
				AdvertizingCenter ads = AdvertizingCenter.DefaultCenter();
				AdDisplayer banner = StartAds(ads);
				// The interval of 30 comes from the config the local server returns.
				Assert.Equal(30, PlayerPrefs.GetInt("iAdInterval"));
				Assert.Equal("http://promo.example/homework", NextPromo(ads));
				StepUntil(() => banner.mat.mainTexture != null);
				Assert.Equal(320, banner.mat.mainTexture.width);
				Engine.Run(2);
				// After 2 s the banner has slid up to y = 0.
				Assert.Equal(0, banner.transform.position.y, 3);
				Tap(banner.gameObject);
				Assert.Equal("http://promo.example/homework", Application.openedURL);

				ads.pauseAds();
				Engine.Run(1);
				Assert.Equal("http://promo.example/monsters", NextPromo(ads));
				// After a pause the next banner loads a texture whose name ends in "?lite".
				StepUntil(() => banner.mat.mainTexture.name.EndsWith("?lite"));
				ads.setOrientationVisibility(true);
				Tap(banner.gameObject);
				// While setOrientationVisibility(true) is in effect, a tap opens nothing.
				Assert.Null(EtceteraBinding.webPage);
				ads.setOrientationVisibility(false);
				Engine.Run(1.1f);
				Tap(banner.gameObject);
				// After visibility is set back to false and 1.1 s has passed, a tap opens the
				// promo in a web page rather than through openedURL.
				Assert.Equal("http://promo.example/monsters", EtceteraBinding.webPage);

				ads.stopAds();
				// Stopping turns the renderer off, puts the banner back at y = -3.5 and clears
				// adsRunning.
				Assert.False(banner.rend.enabled);
				Assert.Equal(-3.5f, banner.transform.position.y, 3);
				Assert.False(ads.adsRunning);
			}
		}

		[Fact]
		public void AdvertizingCenter_RotatesPromosInOrderOrAtRandomAndPicksTheNextServer()
		{
			AdvertizingCenter ads = AdvertizingCenter.DefaultCenter();
			// A 1 in the third argument gives "iAd", a 1 in the second gives "local", whatever the
			// current server is, and both at 0 give "local".
			Assert.Equal("iAd", ads.getNextServer("local", 0, 1));
			Assert.Equal("local", ads.getNextServer("local", 1, 0));
			Assert.Equal("local", ads.getNextServer("iAd", 1, 0));
			Assert.Equal("iAd", ads.getNextServer("iAd", 0, 1));
			Assert.Equal("local", ads.getNextServer("", 0, 0));
			using (new Servers())
			{
				StartAds(ads);
				// With two promos, order number 5 still gives homework, monsters, homework: the
				// order wraps around.
				PlayerPrefs.SetInt("localOrderNumber", 5);
				Assert.Equal("http://promo.example/homework", NextPromo(ads));
				Assert.Equal("http://promo.example/monsters", NextPromo(ads));
				Assert.Equal("http://promo.example/homework", NextPromo(ads));

				PlayerPrefs.SetString("localOrder", "random");
				// A fixed seed makes the random draws repeatable; ten draws reach both promos, and
				// afterwards the order number reads 1.
				UnityEngine.Random.InitState(1);
				HashSet<string> seen = new HashSet<string>();
				for (int i = 0; i < 10; i++) seen.Add(NextPromo(ads));
				Assert.Equal(2, seen.Count);
				Assert.Equal(1, PlayerPrefs.GetInt("localOrderNumber"));
				ads.stopAds();
			}
		}

		[Fact]
		public void AdMobBanner_ShownWithItsAdSpaceAndHiddenAfterThirtySecondsNotWhenAdsAreRemoved()
		{
			Screen.width = 320;
			Screen.height = 480;
			// a level shows the banner as it loads; its interface camera gives up the banner's rows
			Camera cam = LevelScene.Load().interfaceCamera;
			AndroidAdvertizingCenter center = AndroidAdvertizingCenter.DefaultCenter();
			Assert.True(center.isShowing);
			Assert.False(AdMobAndroid.bannerHidden);
			// On the 320x480 screen the banner takes 50 rows: the splitter reports 430, and the
			// camera's rect height is 1 - 50/480.
			Assert.Equal(430, ScreenSplitter.GetHeight());
			Assert.Equal(new Rect(0, 0, 1, 1 - 50f / 480), cam.rect);

			ScaleToFitInterface fit = Part<ScaleToFitInterface>("interface");
			fit.topLeft = Make("topLeft").transform;
			fit.topRight = Make("topRight").transform;
			fit.bottomLeft = Make("bottomLeft").transform;
			fit.bottomRight = Make("bottomRight").transform;
			fit.topLeft.position = new Vector3(-1, 1, 0);
			fit.topRight.position = new Vector3(1, 1, 0);
			fit.bottomLeft.position = new Vector3(-1, -1, 0);
			fit.bottomRight.position = new Vector3(1, -1, 0);
			Engine.Step(0.05f);
			// While the banner is up, the scaled corner's x is about -1.116 instead of -1.
			Assert.Equal(-320f / 430 / 0.6666667f, fit.topLeft.position.x, 3);

			Engine.Run(30);
			// After 30 s the banner is hidden, and the height, the camera rect and the corner go
			// back to full screen.
			Assert.True(AdMobAndroid.bannerHidden);
			Assert.Equal(480, ScreenSplitter.GetHeight());
			Assert.Equal(new Rect(0, 0, 1, 1), cam.rect);
			Assert.Equal(-1, fit.topLeft.position.x, 3);
			PlayerPrefs.SetInt("removeAds", 1);
			center.ShowAd();
			// With removeAds set, ShowAd starts no load.
			Assert.False(center.isLoading);
		}

		[Fact]
		public void AchievementHandler_NamesAchievementsPerPlatformAndNullElsewhere()
		{
			AchievementHandler handler = AchievementHandler.GetInstance();
			try
			{
				Assert.Equal("shoot_300", handler.GetAchievementName(GCACHIEVEMENTS.SHOOT_300));
				Assert.Equal("Grade 5 unlocked", handler.getPassDescription(GCACHIEVEMENTS.UNLOCK_ZONE_5));
				AchievementHandler.gamePlayType = GamePlayType.IOS_LITE;
				Assert.Equal("complete_zone_1_xmas", handler.GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_1));
				Assert.Equal("Lite complete", handler.getPassDescription(GCACHIEVEMENTS.COMPLETE_ZONE_1));
				Assert.Equal("null", handler.getNotPassDescription(GCACHIEVEMENTS.SHOOT_300));
				AchievementHandler.gamePlayType = GamePlayType.APP;
				Assert.Equal("null", handler.GetAchievementName(GCACHIEVEMENTS.TRAINING));
				Assert.Equal("null", handler.getPassDescription(GCACHIEVEMENTS.TRAINING));
			}
			finally
			{
				// gamePlayType is static, so it is put back to IOS even when an assertion fails,
				// keeping later tests on the default platform.
				AchievementHandler.gamePlayType = GamePlayType.IOS;
			}
		}
	}
}
