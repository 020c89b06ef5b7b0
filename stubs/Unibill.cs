// Stand-in for Unibill, the in-app billing plug-in (Unibiller, PurchasableItem, PurchaseEvent,
// UnibillState). It is not Unibill's code and reaches no store. It answers unpaid: Initialise reports
// SUCCESS through onBillerReady, and every purchase the game starts fails (onPurchaseFailed).
using System;

namespace Unibill
{
    public enum UnibillState
    {
        SUCCESS
    }

    public class PurchasableItem
    {
        private readonly string id;

        internal PurchasableItem(string id)
        {
            this.id = id;
        }

        public string Id
        {
            get { return id; }
        }
    }

    public class PurchaseEvent
    {
        private readonly PurchasableItem item;
        private readonly string receipt;

        internal PurchaseEvent(PurchasableItem item, string receipt)
        {
            this.item = item;
            this.receipt = receipt;
        }

        public PurchasableItem PurchasedItem
        {
            get { return item; }
        }

        public string Receipt
        {
            get { return receipt; }
        }
    }

    public static class Unibiller
    {
        // The store's product list (set up in the store and Unibill's inventory, not in code): the
        // six jewel packs the game sells.
        private static readonly PurchasableItem[] consumables = new PurchasableItem[]
        {
            new PurchasableItem("credit_52"),
            new PurchasableItem("credit_110"),
            new PurchasableItem("credit_235"),
            new PurchasableItem("credit_360"),
            new PurchasableItem("credit_625"),
            new PurchasableItem("credit_1450")
        };

        public static event Action<UnibillState> onBillerReady;
        public static event Action<bool> onTransactionsRestored;
        public static event Action<PurchasableItem> onPurchaseCancelled;
        public static event Action<PurchasableItem> onPurchaseFailed;
        public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
        public static event Action<PurchasableItem> onPurchaseDeferred;

        public static PurchasableItem[] AllConsumablePurchasableItems
        {
            get { return (PurchasableItem[])consumables.Clone(); }
        }

        public static void Initialise(object runtimeProducts)
        {
            Action<UnibillState> ready = onBillerReady;
            if (ready != null)
            {
                ready(UnibillState.SUCCESS);
            }
        }

        /// <summary>
        /// No store here: the purchase fails at once.
        /// </summary>
        public static void initiatePurchase(PurchasableItem item, string developerPayload)
        {
            Action<PurchasableItem> failed = onPurchaseFailed;
            if (failed != null)
            {
                failed(item);
            }
        }
    }
}
