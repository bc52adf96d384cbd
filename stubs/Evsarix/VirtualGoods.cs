// Stand-in for the Evsarix virtual goods service (namespace Evsarix.Virtualgood) and its store (Evsarix.Purchase.Billing):
// the catalogue is the game's product ids; billing answers unpaid - a purchase fails with a payment error and a restore
// finds nothing owned - unless a test sets Billing.Paid. Answers come on a later frame through the callbacks.
using System.Collections.Generic;
using System.Linq;
using Evsarix.Bridge;
using Evsarix.Purchase;
using Evsarix.Unity;

namespace Evsarix.Virtualgood
{
    public static class VirtualGoods
    {
        public static FindVirtualGoodsCommand find()
        {
            Dispatcher.Touch();
            return new FindVirtualGoodsCommand();
        }

        public static RestoreVirtualGoodsCommand restore()
        {
            Dispatcher.Touch();
            return new RestoreVirtualGoodsCommand();
        }
    }

    public class FindVirtualGoodsCommand
    {
        IFindVirtualGoodsCallback callback;

        internal FindVirtualGoodsCommand()
        {
        }

        public FindVirtualGoodsCommand setCallback(IFindVirtualGoodsCallback callback)
        {
            this.callback = callback;
            return this;
        }

        public void execute()
        {
            IFindVirtualGoodsCallback inline = callback;
            Dispatcher.Post(() =>
            {
                var goods = Billing.Catalogue.Select(p => new VirtualGood(p.Key, p.Value)).ToList();
                foreach (IFindVirtualGoodsCallback c in inline != null ? new[] { inline } : Callbacks.Registered<IFindVirtualGoodsCallback>())
                {
                    c.onFindVirtualGoods(goods, null, null);
                }
            }, Billing.AnswerSeconds);
        }
    }

    public class RestoreVirtualGoodsCommand
    {
        internal RestoreVirtualGoodsCommand()
        {
        }

        public void execute()
        {
            Dispatcher.Post(() =>
            {
                var owned = Billing.Owned().Select(id => new VirtualGood(id, Billing.Catalogue[id])).ToList();
                foreach (IRestoreVirtualGoodsCallback c in Callbacks.Registered<IRestoreVirtualGoodsCallback>())
                {
                    c.onRestoreVirtualGoods(owned, null, null);
                }
            }, Billing.AnswerSeconds);
        }
    }

    public class VirtualGood
    {
        readonly string id;
        readonly PriceAndCurrency price;
        readonly AppStoreLocalizedData localizedData;

        internal VirtualGood(string id, double price)
        {
            this.id = id;
            string text = price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            this.price = new PriceAndCurrency(text, price, "USD");
            localizedData = new AppStoreLocalizedData(new PriceAndCurrency("$" + text, price, "USD"));
        }

        public string getVirtualGoodId()
        {
            return id;
        }

        public string getName()
        {
            return id;
        }

        public PriceAndCurrency getPriceAndCurrency()
        {
            return price;
        }

        /// <summary>The store's listing for the player's country (a US account here).</summary>
        public AppStoreLocalizedData getAppStoreLocalizedData()
        {
            return localizedData;
        }

        public PurchaseVirtualGoodCommand purchase()
        {
            return new PurchaseVirtualGoodCommand(this);
        }
    }

    public class PriceAndCurrency
    {
        readonly string price;
        readonly double value;
        readonly string currency;

        internal PriceAndCurrency(string price, double value, string currency)
        {
            this.price = price;
            this.value = value;
            this.currency = currency;
        }

        public string getPrice()
        {
            return price;
        }

        public double getValue()
        {
            return value;
        }

        public string getCurrency()
        {
            return currency;
        }
    }

    public class AppStoreLocalizedData
    {
        readonly PriceAndCurrency priceAndCurrency;

        internal AppStoreLocalizedData(PriceAndCurrency priceAndCurrency)
        {
            this.priceAndCurrency = priceAndCurrency;
        }

        public PriceAndCurrency getPriceAndCurrency()
        {
            return priceAndCurrency;
        }
    }

    public class PurchaseVirtualGoodCommand
    {
        readonly VirtualGood virtualGood;

        internal PurchaseVirtualGoodCommand(VirtualGood virtualGood)
        {
            this.virtualGood = virtualGood;
        }

        public void execute()
        {
            Dispatcher.Post(() =>
            {
                EvsarixException exception = Billing.Pay(virtualGood.getVirtualGoodId());
                foreach (IPurchaseVirtualGoodCallback c in Callbacks.Registered<IPurchaseVirtualGoodCallback>())
                {
                    c.onPurchaseVirtualGood(virtualGood, null, exception);
                }
            }, Billing.AnswerSeconds);
        }
    }

    [BridgeObjectInfo(NativeClass = "evsarix.android.virtualgood.VirtualGoodAlreadyOwnedException")]
    public class VirtualGoodAlreadyOwnedException : EvsarixException
    {
        public VirtualGoodAlreadyOwnedException(string msg) : base(msg)
        {
        }
    }

    [BridgeObjectInfo(NativeClass = "evsarix.android.virtualgood.PurchaseCancelledException")]
    public class PurchaseCancelledException : EvsarixException
    {
        public PurchaseCancelledException(string msg) : base(msg)
        {
        }
    }

    public interface IFindVirtualGoodsCallback
    {
        void onFindVirtualGoods(List<VirtualGood> virtualGoods, CallbackContext callbackContext, EvsarixException exception);
    }

    public class IFindVirtualGoodsCallbackDelegates : ICallback, IFindVirtualGoodsCallback
    {
        public delegate void onFindVirtualGoodsDelegate(List<VirtualGood> virtualGoods, CallbackContext callbackContext, EvsarixException exception);

        readonly onFindVirtualGoodsDelegate m_onFindVirtualGoodsDelegate;

        public IFindVirtualGoodsCallbackDelegates(onFindVirtualGoodsDelegate _onFindVirtualGoodsDelegate)
        {
            m_onFindVirtualGoodsDelegate = _onFindVirtualGoodsDelegate;
        }

        public void onFindVirtualGoods(List<VirtualGood> virtualGoods, CallbackContext callbackContext, EvsarixException exception)
        {
            if (m_onFindVirtualGoodsDelegate != null)
                m_onFindVirtualGoodsDelegate(virtualGoods, callbackContext, exception);
        }
    }

    public interface IPurchaseVirtualGoodCallback
    {
        void onPurchaseVirtualGood(VirtualGood virtualGood, CallbackContext callbackContext, EvsarixException exception);
    }

    public class IPurchaseVirtualGoodCallbackDelegates : ICallback, IPurchaseVirtualGoodCallback
    {
        public delegate void onPurchaseVirtualGoodDelegate(VirtualGood virtualGood, CallbackContext callbackContext, EvsarixException exception);

        readonly onPurchaseVirtualGoodDelegate m_onPurchaseVirtualGoodDelegate;

        public IPurchaseVirtualGoodCallbackDelegates(onPurchaseVirtualGoodDelegate _onPurchaseVirtualGoodDelegate)
        {
            m_onPurchaseVirtualGoodDelegate = _onPurchaseVirtualGoodDelegate;
        }

        public void onPurchaseVirtualGood(VirtualGood virtualGood, CallbackContext callbackContext, EvsarixException exception)
        {
            if (m_onPurchaseVirtualGoodDelegate != null)
                m_onPurchaseVirtualGoodDelegate(virtualGood, callbackContext, exception);
        }
    }

    public interface IRestoreVirtualGoodsCallback
    {
        void onRestoreVirtualGoods(List<VirtualGood> virtualGoods, CallbackContext callbackContext, EvsarixException exception);
    }

    public class IRestoreVirtualGoodsCallbackDelegates : ICallback, IRestoreVirtualGoodsCallback
    {
        public delegate void onRestoreVirtualGoodsDelegate(List<VirtualGood> virtualGoods, CallbackContext callbackContext, EvsarixException exception);

        readonly onRestoreVirtualGoodsDelegate m_onRestoreVirtualGoodsDelegate;

        public IRestoreVirtualGoodsCallbackDelegates(onRestoreVirtualGoodsDelegate _onRestoreVirtualGoodsDelegate)
        {
            m_onRestoreVirtualGoodsDelegate = _onRestoreVirtualGoodsDelegate;
        }

        public void onRestoreVirtualGoods(List<VirtualGood> virtualGoods, CallbackContext callbackContext, EvsarixException exception)
        {
            if (m_onRestoreVirtualGoodsDelegate != null)
                m_onRestoreVirtualGoodsDelegate(virtualGoods, callbackContext, exception);
        }
    }
}

namespace Evsarix.Purchase
{
    /// <summary>The store behind the virtual goods. Unpaid unless a test sets Paid.</summary>
    public static class Billing
    {
        /// <summary>Seconds the store takes to answer.</summary>
        internal const float AnswerSeconds = 0.5f;

        /// <summary>The game's product ids (PluginSettings.ProductIds) with their prices in USD.</summary>
        internal static readonly Dictionary<string, double> Catalogue = new Dictionary<string, double>
        {
            { "gempackage1", 0.99 }, { "gempackage2", 4.99 }, { "gempackage3", 9.99 }, { "gempackage4", 19.99 },
            { "gempackage5", 49.99 }, { "shopskill1", 1.99 }, { "shopskill2", 2.99 }, { "shopskill3", 4.99 },
            { "eventbundle1", 4.99 }, { "eventbundle2", 9.99 }
        };

        static readonly List<string> owned = new List<string>();

        /// <summary>Tests only: true makes the store take payments (default false: every payment is declined).</summary>
        public static bool Paid { get; set; }

        internal static EvsarixException Pay(string productId)
        {
            if (!Catalogue.ContainsKey(productId))
            {
                return new EvsarixException("Unknown product " + productId);
            }
            if (!Paid)
            {
                return new EvsarixException("Payment declined: no payment method on this device");
            }
            owned.Add(productId);
            return null;
        }

        internal static IEnumerable<string> Owned()
        {
            return owned.Distinct().ToArray();
        }

        internal static void Reset()
        {
            owned.Clear();
        }
    }
}
