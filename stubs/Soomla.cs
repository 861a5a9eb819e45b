// Stand-in for the Soomla store (billing): it keeps the economy that it is handed as its catalogue,
// by item id, and prints it. Nothing is ever bought through it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion ();
		VirtualCurrency[] GetCurrencies ();
		VirtualGood[] GetGoods ();
		VirtualCurrencyPack[] GetCurrencyPacks ();
		VirtualCategory[] GetCategories ();
	}

	public class VirtualItem
	{
		public string name, description, itemId;

		public VirtualItem (string name, string description, string itemId)
		{
			this.name = name;
			this.description = description;
			this.itemId = itemId;
		}

		public override string ToString () { return itemId; }
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency (string name, string description, string itemId) : base (name, description, itemId) { }
	}

	public class PurchaseWithMarket
	{
		public string productId;
		public double price;

		public PurchaseWithMarket (string productId, double price)
		{
			this.productId = productId;
			this.price = price;
		}
	}

	public class VirtualCurrencyPack : VirtualItem
	{
		public int amount;
		public string currencyItemId;
		public PurchaseWithMarket purchase;

		public VirtualCurrencyPack (string name, string description, string itemId, int amount, string currencyItemId, PurchaseWithMarket purchase) : base (name, description, itemId)
		{
			this.amount = amount;
			this.currencyItemId = currencyItemId;
			this.purchase = purchase;
		}

		public override string ToString () { return itemId + " (" + amount + " " + currencyItemId + " for " + purchase.price + ")"; }
	}

	public class VirtualGood { }

	public class VirtualCategory { }

	public static class SoomlaStore
	{
		public static Dictionary<string, VirtualItem> catalogue = new Dictionary<string, VirtualItem> ();

		public static void Initialize (IStoreAssets assets)
		{
			catalogue.Clear ();
			// Only currencies and currency packs are catalogued here; the goods and categories of
			// the assets are never asked for, and no billing starts, whereas the real Soomla store
			// takes all of them in.
			foreach (VirtualItem item in assets.GetCurrencies ().Concat<VirtualItem> (assets.GetCurrencyPacks ()))
				catalogue[item.itemId] = item;
			Console.WriteLine ("Store: " + string.Join (", ", catalogue.Values));
		}
	}
}
