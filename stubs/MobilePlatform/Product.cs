// Stand-in for the store plugin's product: a product the app store lists, with its localized
// price. Only what shopManager reads.

/// <summary>A store product: its billing code and its price as the store shows it.</summary>
public class Product
{
    /// <summary>The billing code the store knows the product by.</summary>
    public string ID;
    /// <summary>The price as shown, currency included.</summary>
    public string PriceString;
    /// <summary>The currency of the price.</summary>
    public string PriceLocale;
}
