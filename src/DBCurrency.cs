/*
 * Serializable GameDB row for a currency, holding its ID, STR name and icon.
 */
using System;

[Serializable]
public class DBCurrency
{
    public CurrencyID id;
    public STR name;
    public string icon;
}
