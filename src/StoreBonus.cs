/*
 * Describes a store bonus: the package id, the credited amount, a message and the currency it pays
 * in.
 */
using UnityEngine;

public class StoreBonus {

    public StoreBonus(string packageId, string currency, long credit, string message)
    {
        PackageId = packageId;
        CurrencyId = currency;
        Credits = credit;
        Message = message;
    }

    public string PackageId { get; set; }

    public string CurrencyId { set{
            try{
                
                // The name is parsed ignoring case. An unknown name falls back to Gem, and so does
                // null, because ArgumentNullException derives from ArgumentException.
                BonusCurrency = (Currency)System.Enum.Parse(typeof(Currency), value, true);
            }
            catch (System.ArgumentException)
            {
                BonusCurrency = Currency.Gem;
            }
        }
    }
    public Currency BonusCurrency { get; protected set; }
	
    public string Message { get; set; }

    public long Credits { get; set; }

}
