using Soomla.Store;

public class OurStoreAssets : IStoreAssets {
    /** Virtual Currencies **/
    public const string GOLD_RECORD_CURRENCY_ITEM_ID = "currency_goldrecord";

    /** Virtual Currency Packs **/
    public const string CURRENCY_PACK_1_ID = "com.fenrorix.goats.gold1";
    public const string CURRENCY_PACK_2_ID = "com.fenrorix.goats.gold2";
    public const string CURRENCY_PACK_3_ID = "com.fenrorix.goats.gold3";
    public const string CURRENCY_PACK_4_ID = "com.fenrorix.goats.gold4";
    public const string CURRENCY_PACK_5_ID = "com.fenrorix.goats.gold5";
    public const string CURRENCY_PACK_6_ID = "com.fenrorix.goats.gold6";

    /** Virtual Goods **/
    public const string SKIP_ID = "com.fenrorix.goats.skipbonuslevel";

    /** Currency **/
    public static VirtualCurrency GOLD_RECORD_CURRENCY = new VirtualCurrency(
        "Gold Records",                               // name
        "",                                     // description
        GOLD_RECORD_CURRENCY_ITEM_ID                              // item id
    );

    /** Virtual Currency Packs **/
    public static VirtualCurrencyPack CURRENCY_PACK_1 = new VirtualCurrencyPack(
        "500 Gold Records",               // name
        "Pack of 500 Gold Records",             // description
        CURRENCY_PACK_1_ID,   // item id
        500,                                                     // number of currencies in the pack
        GOLD_RECORD_CURRENCY_ITEM_ID,                                         // the currency associated with this pack
        new PurchaseWithMarket(CURRENCY_PACK_1_ID, 0.99)        // purchase type
    );

    public static VirtualCurrencyPack CURRENCY_PACK_2 = new VirtualCurrencyPack(
        "2500 Gold Records",               // name
        "Pack of 2500 Gold Records",             // description
        CURRENCY_PACK_2_ID,   // item id
        2500,                                                     // number of currencies in the pack
        GOLD_RECORD_CURRENCY_ITEM_ID,                                         // the currency associated with this pack
        new PurchaseWithMarket(CURRENCY_PACK_2_ID, 3.99)        // purchase type
    );

    public static VirtualCurrencyPack CURRENCY_PACK_3 = new VirtualCurrencyPack(
        "4000 Gold Records",               // name
        "Pack of 4000 Gold Records",             // description
        CURRENCY_PACK_3_ID,   // item id
        4000,                                                     // number of currencies in the pack
        GOLD_RECORD_CURRENCY_ITEM_ID,                                         // the currency associated with this pack
        new PurchaseWithMarket(CURRENCY_PACK_3_ID, 5.99)        // purchase type
    );

    public static VirtualCurrencyPack CURRENCY_PACK_4 = new VirtualCurrencyPack(
        "7000 Gold Records",               // name
        "Pack of 7000 Gold Records",             // description
        CURRENCY_PACK_4_ID,   // item id
        7000,                                                     // number of currencies in the pack
        GOLD_RECORD_CURRENCY_ITEM_ID,                                         // the currency associated with this pack
        new PurchaseWithMarket(CURRENCY_PACK_4_ID, 9.99)        // purchase type
    );

    public static VirtualCurrencyPack CURRENCY_PACK_5 = new VirtualCurrencyPack(
        "15000 Gold Records",               // name
        "Pack of 15000 Gold Records",             // description
        CURRENCY_PACK_5_ID,   // item id
        15000,                                                     // number of currencies in the pack
        GOLD_RECORD_CURRENCY_ITEM_ID,                                         // the currency associated with this pack
        new PurchaseWithMarket(CURRENCY_PACK_5_ID, 19.99)        // purchase type
    );

    public static VirtualCurrencyPack CURRENCY_PACK_6 = new VirtualCurrencyPack(
        "100000 Gold Records",               // name
        "Pack of 100000 Gold Records",             // description
        CURRENCY_PACK_6_ID,   // item id
        100000,                                                     // number of currencies in the pack
        GOLD_RECORD_CURRENCY_ITEM_ID,                                         // the currency associated with this pack
        new PurchaseWithMarket(CURRENCY_PACK_6_ID, 99.99)        // purchase type
    );

    /** Virtual Goods **/
    public static VirtualGood SKIP = new SingleUseVG(
        "Skip",                               // name
        "Skip a gig",                             // description
        SKIP_ID,                  // item id
        new PurchaseWithMarket(SKIP_ID, 0.99)    // the type of purchase (e.g. PurchaseWithMarket)
    );

    /** Virtual Categories **/
    // No categories are needed, so all goods will be
    // in this general category.
    public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
        "General", new System.Collections.Generic.List<string>(new string[]{
			SKIP_ID
        }
    ));


    //
    // IStoreAssets implementation
    //
    public int GetVersion() {
        return 4;
    }

    public VirtualCurrency[] GetCurrencies() {
        return new VirtualCurrency[]{GOLD_RECORD_CURRENCY};
    }

    public VirtualGood[] GetGoods() {
        return new VirtualGood[] { SKIP };
    }

    public VirtualCurrencyPack[] GetCurrencyPacks() {
        return new VirtualCurrencyPack[] {CURRENCY_PACK_1, CURRENCY_PACK_2, CURRENCY_PACK_3, CURRENCY_PACK_4, CURRENCY_PACK_5, CURRENCY_PACK_6 };
    }

    public VirtualCategory[] GetCategories() {
        return new VirtualCategory[] {GENERAL_CATEGORY};
    }

    public NonConsumableItem[] GetNonConsumableItems() {
        return new NonConsumableItem[]{};
    }
}
