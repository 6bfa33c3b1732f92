/*
 * Model store packages and incentives. PurchasePackage carries only the product id.
 * LegacyPurchasePackage, CreditPackage and SalePackage add credits and prices that are fixed at
 * construction through get-only properties. Incentive instead has private setters filled by an
 * Init overload that returns the same instance, so making and filling one chain into a single
 * expression. Sale groups sets of SalePackage with its timing, and PurchaseManager holds a package
 * list.
 */
using System;
using System.Collections.Generic;

namespace Engine {
	/// <summary>
	/// Credits given to bring the player back, with the values that Init keeps.
	/// </summary>
	public class Incentive {
		public int Days { get; private set; }
		public int BalanceLimit { get; private set; }
		public int Credits { get; private set; }

		public Incentive Init(int days, int balanceLimit, int credits) {
			Days = days;
			BalanceLimit = balanceLimit;
			Credits = credits;
			return this;
		}

		/// <summary>
		/// Sets Credits alone; Days and BalanceLimit keep what they had, which is 0 on a new
		/// object, so new NoonIncentive().Init(500) has Days 0, BalanceLimit 0 and Credits 500.
		/// </summary>
		public Incentive Init(int credits) {
			Credits = credits;
			return this;
		}
	}

	public class RetentionIncentive : Incentive {
	}

	public class NoonIncentive : Incentive {
	}

	public class PurchasePackage {
		/// <summary>
		/// The store's product id.
		/// </summary>
		public string Id { get; }

		public PurchasePackage(string id) {
			Id = id;
		}
	}

	public class LegacyPurchasePackage : PurchasePackage {
		public int BaseCredits { get; }
		public int Credits { get; }
		/// <summary>
		/// How many percent Credits gives beyond BaseCredits.
		/// </summary>
		public int BonusPercent { get; }
		public float PriceCents { get; }
		public int Position { get; }
		public int Tier { get; }
		public int Series { get; }

		/// <summary>
		/// Tier and series default to 0 when left out; BonusPercent is taken as given, not worked
		/// out from baseCredits and credits.
		/// </summary>
		public LegacyPurchasePackage(string id, int baseCredits, int credits, int bonusPercent, float priceCents, int position, int tier = 0, int series = 0) : base(id) {
			BaseCredits = baseCredits;
			Credits = credits;
			BonusPercent = bonusPercent;
			PriceCents = priceCents;
			Position = position;
			Tier = tier;
			Series = series;
		}
	}

	public class CreditPackage : PurchasePackage {
		public float PriceCents { get; }
		public int Credits { get; }

		public CreditPackage(string id, float priceCents, int credits) : base(id) {
			PriceCents = priceCents;
			Credits = credits;
		}
	}

	public class SalePackage : PurchasePackage {
		public int BaseCredits { get; }
		/// <summary>
		/// An int here, while LegacyPurchasePackage and CreditPackage keep PriceCents as a float.
		/// </summary>
		public int PriceCents { get; }
		public int RegularPriceCents { get; }

		public SalePackage(string id, int baseCredits, int priceCents, int regularPriceCents) : base(id) {
			BaseCredits = baseCredits;
			PriceCents = priceCents;
			RegularPriceCents = regularPriceCents;
		}
	}

	public class PurchaseManager {
		public List<PurchasePackage> Packages { get; }

		public PurchaseManager(List<PurchasePackage> packages) {
			// Keeps the caller's list itself, not a copy, so later changes to that list show in
			// Packages.
			Packages = packages;
		}
	}

	public class Sale {
		public string Id { get; }
		public string Name { get; }
		public float Discount { get; }
		public int PackageCount { get; }
		public TimeSpan Duration { get; }
		public TimeSpan Interval { get; }
		public List<List<SalePackage>> PackageSets { get; }

		public Sale(string id, string name, float discount, int packageCount, TimeSpan duration, TimeSpan interval, List<List<SalePackage>> packageSets) {
			Id = id;
			Name = name;
			Discount = discount;
			PackageCount = packageCount;
			Duration = duration;
			Interval = interval;
			PackageSets = packageSets;
		}
	}
}
