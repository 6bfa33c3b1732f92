/*
 * Holds the game's static configuration: persistence back ends, incentives, identifiers and remote
 * paths, the purchase catalog and timed sales. It also holds a list of service configuration
 * objects built in the static constructor. Other code reads the public fields directly or fetches
 * a service configuration through GetConfig. Static field initializers run in textual order before
 * the static constructor, so fields built from others must stay declared above their users.
 * GameStrings holds player-facing text, some with a {0} format slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bugsnag;
using Engine;

public class PlatformConstants {
	/// <summary>
	/// Filled only by the static constructor and searched by GetConfig. Each entry has a distinct
	/// type.
	/// </summary>
	private static List<Object> PlatformConfigs = new List<Object>();

	public static IPersistence[] Persistence = {
		new LocalFilePersistence()
	};

	/// <summary>
	/// The first arguments run 1, 2, 3, 5, 7. The second is 25000 throughout, and the third climbs
	/// by 1000 from 11000.
	/// </summary>
	public static List<Incentive> RetentionIncentives = new List<Incentive> {
		new RetentionIncentive().Init(1, 25000, 11000),
		new RetentionIncentive().Init(2, 25000, 12000),
		new RetentionIncentive().Init(3, 25000, 13000),
		new RetentionIncentive().Init(5, 25000, 14000),
		new RetentionIncentive().Init(7, 25000, 15000)
	};

	public static Incentive AfterNoonIncentive = new NoonIncentive().Init( 10000 );

	public static string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
	public static string FACEBOOK_STAGING_APP_ID = "YOUR_FACEBOOK_STAGING_APP_ID";
	public static string FACEBOOK_LIKE_URL = "https://www.facebook.com/ExampleSlotsPage";
	/// <summary>
	/// Prefixes every package id below, so it must be declared before them.
	/// </summary>
	public static string APP_PREFIX = "gk";
	public static string LINK_SCHEME = "richesofzeus";
	public static string GAME_VERSION = "1.12.0";
	public static string STATS_GAME_VERSION = "1.12.0";
	public static string APP_TYPE = "slots";
	public static string REMOTE_BASE = "https://cdn.slotsgame.example/assets";
	/// <summary>
	/// Built from REMOTE_BASE, which must initialize first.
	/// </summary>
	public static string REMOTE_GAME_BASE = REMOTE_BASE + "/RichesofZeus";
	public static string SUPPORT_EMAIL = "support@slotsgame.example";
	public static string SUPPORT_FAQ = "https://help.slotsgame.example/hc/en-us";
	public static string HIGHEST_WIN_LEADERBOARD_NAME = "GKHighestWinLeaderboard";

	// Legacy
	private static LegacyPurchasePackage legacyPackage499 = new LegacyPurchasePackage(APP_PREFIX + "_credits_120000_499b", 100000, 120000, 20, 499f, 4);
	/// <summary>
	/// Held in fields so the same instances appear both in the catalog and in OOCv2Packages. Each
	/// id repeats its total credits and price arguments, such as 325000 and 999.
	/// </summary>
	private static LegacyPurchasePackage legacyPackage999 = new LegacyPurchasePackage(APP_PREFIX + "_credits_325000_999a", 250000, 325000, 30, 999f, 3);

	/// <summary>
	/// Three groups of six, each with prices descending from 9999 to 199. The second legacy group
	/// adds two trailing arguments and larger credit totals at the same prices. The credit packages
	/// repeat the first group's prices and totals.
	/// </summary>
	public static PurchaseManager PurchaseManager = new PurchaseManager (new List<PurchasePackage> {
		new LegacyPurchasePackage(APP_PREFIX + "_credits_6000000_9999a", 3000000, 6000000, 100,  9999f, 0),
		new LegacyPurchasePackage(APP_PREFIX + "_credits_2625000_4999a", 1500000, 2625000, 75, 4999f, 1),
		new LegacyPurchasePackage(APP_PREFIX + "_credits_900000_1999a", 600000, 900000, 50, 1999f, 2),
		legacyPackage999,
		legacyPackage499,
		new LegacyPurchasePackage(APP_PREFIX + "_credits_44000_199b", 40000, 44000, 10, 199f, 5),
		new LegacyPurchasePackage(APP_PREFIX + "_credits_15000000_9999c", 6000000, 15000000, 150,  9999f, 0, 0, 1),
		new LegacyPurchasePackage(APP_PREFIX + "_credits_5250000_4999c", 3000000, 5250000, 75, 4999f, 1, 0, 1),
		new LegacyPurchasePackage(APP_PREFIX + "_credits_1800000_1999c",  1200000,  1800000, 50, 1999f, 2, 0, 1),
		new LegacyPurchasePackage(APP_PREFIX + "_credits_650000_999c", 500000, 650000, 30, 999f, 3, 0, 1),
		new LegacyPurchasePackage(APP_PREFIX + "_credits_240000_499c", 200000, 240000, 20, 499f, 4, 0, 1),
		new LegacyPurchasePackage(APP_PREFIX + "_credits_88000_199c", 80000, 88000, 10, 199f, 5, 0, 1),
		new CreditPackage( APP_PREFIX + "_highestroller",  9999f, 6000000 ),
		new CreditPackage( APP_PREFIX + "_highroller", 4999f,  2625000 ),
		new CreditPackage( APP_PREFIX + "_popular", 1999f, 900000 ),
		new CreditPackage( APP_PREFIX + "_spinning", 999f, 325000 ),
		new CreditPackage( APP_PREFIX + "_ante", 499f, 120000 ),
		new CreditPackage( APP_PREFIX + "_snack", 199f, 44000 ),
    });
		
	/// <summary>
	/// The sale price is 1199 against a regular price of 1999, which is 40 percent off.
	/// </summary>
	private static SalePackage saleForty1199 =
		new SalePackage(APP_PREFIX + "_credits_900000_1199_sale40off", 900000, // Base
		                1199,  // Price
		                1999); //Reg Price

	private static SalePackage saleForty1999 = 
		new SalePackage(APP_PREFIX + "_credits_2250000_1999_sale40off", 2250000, // Base
		                1999, // Price
		                3499); // Reg Price

	private static SalePackage saleForty2999 = 
		new SalePackage(APP_PREFIX + "_credits_2625000_2999_sale40off", 2625000, // Base
		                2999, // Price
		                4999); // Reg Price

	private static SalePackage saleForty9999 = 
		new SalePackage(APP_PREFIX + "_credits_12000000_9999_sale40off", 12000000, // Base
		                9999, // Price
		                16999); // Reg Price

	/// <summary>
	/// Both sales use 0.40 and timespans of one hour and 48 hours. The second offers two package
	/// sets that differ only in the middle package, 2999 versus 1999.
	/// </summary>
	public static List<Sale> Sales = new List<Sale>(){
		new Sale("Sale40Off1", "Sale40Off1", 0.40F, 3, new TimeSpan(1, 0, 0), new TimeSpan(48, 0, 0), new List<List<SalePackage>> {new List<SalePackage>{saleForty1199, saleForty2999, saleForty9999}}),
		new Sale("Sale40Off2", "Sale40Off2", 0.40F, 3, new TimeSpan(1, 0, 0), new TimeSpan(48, 0, 0), new List<List<SalePackage>> {new List<SalePackage>{saleForty1199, saleForty2999, saleForty9999}, new List<SalePackage>{saleForty1199, saleForty1999, saleForty9999}}),
	};

	/// <summary>
	/// Must follow the package fields it lists, since initializers run in order.
	/// </summary>
	public static List<PurchasePackage> OOCv2Packages = new List<PurchasePackage> {legacyPackage499, legacyPackage999, saleForty1199, saleForty1199,};
	public static Double StartingCredits = 25000;

	/// <summary>
	/// Runs once, after every static initializer above, so OOCv2Packages is already filled when it
	/// reaches OOCv2Config.
	/// </summary>
	static PlatformConstants() {
		PlatformConfigs.Add(new FlurryConfig( "YOUR_FLURRY_KEY", "YOUR_FLURRY_SECONDARY_KEY" ));
		PlatformConfigs.Add(new AdjustConfig( "YOUR_ADJUST_APP_TOKEN" ));
		PlatformConfigs.Add(new ChartboostConfig( "YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE" ));
		PlatformConfigs.Add(new GooglePaymentConfig( "YOUR_GOOGLE_PLAY_PUBLIC_KEY" ));
		PlatformConfigs.Add(new RateAppConfig( "market://details?id=YOUR_PACKAGE_ID" ));
		PlatformConfigs.Add(new AdMobConfig( "YOUR_ADMOB_AD_UNIT_ID" ));
		PlatformConfigs.Add(new ApplovinConfig());
		PlatformConfigs.Add(new AmplitudeConfig( "YOUR_AMPLITUDE_API_KEY", "YOUR_AMPLITUDE_SECONDARY_API_KEY" ));
		PlatformConfigs.Add(new ParseConfig( "YOUR_PARSE_APPLICATION_ID", "YOUR_PARSE_DOTNET_KEY" ));
		PlatformConfigs.Add(new BugsnagConfig( "YOUR_BUGSNAG_API_KEY", LogSeverity.Error ));
		PlatformConfigs.Add(new FacebookGiftConfig {
			Gifts = new List<OpenGraphGift> {
				new OpenGraphGift{
					ObjectId = "YOUR_OPEN_GRAPH_OBJECT_ID",
					Title = "Send Credits to your friends",
					Message = "Gift free credits to your friends",
					Data = "{\"type\":\"credits\"}"
				}
			}
		});
		// Tiers rise from Bronze at 0 to Black at 1000000 points. Each bonus is a fraction, so
		// Gold's 0.20 means 20 percent.
		PlatformConfigs.Add(new VIPConfig() {
			PointsEarnedPerDollar = 100,
			GrandFatherCreditsPerDollar = 45022.51F,
			Tiers = new VIPTier[] {
				new VIPTier {
					Name = "Bronze",
					CreditBonusPercent = 0.00f,
					DailyBonusPercent = 0.00f,
					PointRequirement = 0
				},
				new VIPTier  {
					Name = "Silver", 
					CreditBonusPercent = 0.10f,
					DailyBonusPercent = 0.10f,
					PointRequirement = 1000 // Deposit $10
				},
				new VIPTier  {
					Name = "Gold",
					CreditBonusPercent = 0.20f, 
					DailyBonusPercent = 0.20f,
					PointRequirement = 4000 // Deposit $40
				},
				new VIPTier  {
					Name = "Sapphire",
					CreditBonusPercent = 0.30f, 
					DailyBonusPercent = 0.30f,
					PointRequirement = 20000 // Deposit $200
				},
				new VIPTier  {
					Name = "Emerald",
					CreditBonusPercent = 0.40f,
					DailyBonusPercent = 0.40f,
					PointRequirement = 50000 // Deposit $500
				},
				new VIPTier  {
					Name = "Diamond",
					CreditBonusPercent = 0.50f,
					DailyBonusPercent = 0.50f,
					PointRequirement = 100000 // Deposit $1000
				},
				new VIPTier  {
					Name = "Black",
					CreditBonusPercent = 0.75f,
					DailyBonusPercent = 0.75f,
					PointRequirement = 1000000 //Deposit $10000
				}
			}
		});
		PlatformConfigs.Add(new OOCv2Config() {
			OOCv2PurchasePackage = OOCv2Packages
		});
	}

	/// <summary>
	/// Compares exact runtime types, so a subclass instance never matches. Returns the first match,
	/// or null when none was added; GetConfig&lt;VIPConfig&gt;() yields the object built above.
	/// </summary>
	public static ConfigType GetConfig<ConfigType>() where ConfigType : class {
		if (PlatformConfigs == null) return null;
		var t = typeof( ConfigType );
		return PlatformConfigs.FirstOrDefault( config => config.GetType() == t ) as ConfigType;
	}

	/// <summary>
	/// Projects each package's Id, keeping the order in which PurchaseManager.Packages yields them.
	/// </summary>
	public static string[] GetPackageNames() {
		return PurchaseManager.Packages.Select(p => p.Id).ToArray();
	}
}

/// <summary>
/// Player-facing titles and messages; the {0} strings expect a value such as a credit amount to be
/// filled in.
/// </summary>
public class GameStrings {
	public static string DailyBonusIncentiveTitle = "Slots - Riches of Greece";
	public static string DailyBonusIncentiveSubtitle = "Get your free coins now!";
	public static string DailyBonusIncentiveTitleAndSub = "Your coin bonus is ready to collect! Win the fortunes of Olympus! Get your free coins now!";

	public static string RetentionIncentiveTitle = "Slots - Riches of Greece";
	public static string RetentionIncentiveSubtitle = "You won {0} FREE bonus credits!";
	public static string RetentionIncentiveTitleAndSub = "You won {0} FREE bonus credits! Enter the Olympian gates and win!";

	public static string NoonIncentiveTitle = "Slots - Riches of Greece";
	/// <summary>
	/// The 10,000 here is fixed text and is not read from AfterNoonIncentive's 10000, so the two
	/// must be changed together.
	/// </summary>
	public static string NoonIncentiveSubtitle = "You have been granted 10,000 free credits!";
	public static string NoonIncentiveTitleAndSub = "Journey through the Gates of Olympus! The favor of the Gods grants you 10,000 free credits!";

	public static string SaleIncentiveTitle = "Slots - Riches of Greece";
	public static string SaleIncentiveSubtitle = "A sale just started!";
	public static string SaleIncentiveTitleAndSub = "A sale just started! Play now for great deals on credits!";

	public static string RateAppDialogText = "Bring forth your wisdom! The gods wish you to rate this app!";
	public static string RateAppFeedbackText = "If you have any suggestions or trouble with the game, please contact us!";
	public static string RateAppRequestText1 = "Have you won the fortunes of Olympus? Greece desires a review!";
	public static string RateAppRequestText2 = "5 Star reviews help us keep free updates coming.";

	public static string HighRollerRequirementText = "You require at least {0} credits to enter the Trials of the Gods.";
}
