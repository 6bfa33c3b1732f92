/*
 * Carry settings as plain values with no behaviour. Most classes take every value in their
 * constructor and expose it through get-only properties, so an instance never changes after it is
 * made. FacebookGiftConfig, VIPConfig, OOCv2Config, OpenGraphGift and VIPTier instead have
 * settable properties that keep their defaults until assigned. IPersistence declares no members,
 * and LocalFilePersistence and ApplovinConfig hold no data, so they serve as types alone.
 */
using System.Collections.Generic;
using Bugsnag;

namespace Engine {
	public interface IPersistence {
	}

	public class LocalFilePersistence : IPersistence {
	}

	public class FlurryConfig {
		public string ApiKey { get; }
		public string SecondaryApiKey { get; }

		/// <summary>
		/// Constructors here store their arguments exactly as given, null included; nothing is
		/// checked, trimmed or copied.
		/// </summary>
		public FlurryConfig(string apiKey, string secondaryApiKey) {
			ApiKey = apiKey;
			SecondaryApiKey = secondaryApiKey;
		}
	}

	public class AdjustConfig {
		public string AppToken { get; }

		public AdjustConfig(string appToken) {
			AppToken = appToken;
		}
	}

	public class ChartboostConfig {
		public string AppId { get; }
		public string AppSignature { get; }

		public ChartboostConfig(string appId, string appSignature) {
			AppId = appId;
			AppSignature = appSignature;
		}
	}

	public class GooglePaymentConfig {
		public string PublicKey { get; }

		public GooglePaymentConfig(string publicKey) {
			PublicKey = publicKey;
		}
	}

	public class RateAppConfig {
		public string StoreUrl { get; }

		public RateAppConfig(string storeUrl) {
			StoreUrl = storeUrl;
		}
	}

	public class AdMobConfig {
		public string AdUnitId { get; }

		public AdMobConfig(string adUnitId) {
			AdUnitId = adUnitId;
		}
	}

	public class ApplovinConfig {
	}

	public class AmplitudeConfig {
		public string ApiKey { get; }
		public string SecondaryApiKey { get; }

		public AmplitudeConfig(string apiKey, string secondaryApiKey) {
			ApiKey = apiKey;
			SecondaryApiKey = secondaryApiKey;
		}
	}

	public class ParseConfig {
		public string ApplicationId { get; }
		public string DotnetKey { get; }

		public ParseConfig(string applicationId, string dotnetKey) {
			ApplicationId = applicationId;
			DotnetKey = dotnetKey;
		}
	}

	public class BugsnagConfig {
		public string ApiKey { get; }
		public LogSeverity Severity { get; }

		public BugsnagConfig(string apiKey, LogSeverity severity) {
			ApiKey = apiKey;
			Severity = severity;
		}
	}

	public class FacebookGiftConfig {
		/// <summary>
		/// Null on a new instance, as are Tiers and OOCv2PurchasePackage below, until something
		/// assigns a collection.
		/// </summary>
		public List<OpenGraphGift> Gifts { get; set; }
	}

	public class OpenGraphGift {
		public string ObjectId { get; set; }
		public string Title { get; set; }
		public string Message { get; set; }
		public string Data { get; set; }
	}

	public class VIPConfig {
		public int PointsEarnedPerDollar { get; set; }
		public float GrandFatherCreditsPerDollar { get; set; }
		public VIPTier[] Tiers { get; set; }
	}

	public class VIPTier {
		public string Name { get; set; }
		public float CreditBonusPercent { get; set; }
		public float DailyBonusPercent { get; set; }
		public int PointRequirement { get; set; }
	}

	public class OOCv2Config {
		/// <summary>
		/// Typed as the PurchasePackage base, so one list may mix legacy, credit and sale packages.
		/// </summary>
		public List<PurchasePackage> OOCv2PurchasePackage { get; set; }
	}
}
