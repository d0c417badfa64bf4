/*
 * Holds one item's fields as public values, each copied unchanged from the constructor argument of
 * the same name. Nothing is validated or converted, so null strings pass straight through.
 */
using UnityEngine;

public class ItemInfo {
    public string id;
    public string name;
    public bool useOnTake;
    public float price;
    public string actionId;
    public string ap1;
    public string ap2;
    public string ap3;

    public ItemInfo(string id, string name, bool useOnTake, float price, string actionId, string ap1, string ap2, string ap3)
    {
        this.id = id;
        this.name = name;
        this.useOnTake = useOnTake;
        this.price = price;
        this.actionId = actionId;
        this.ap1 = ap1;
        this.ap2 = ap2;
        this.ap3 = ap3;
    }
}
