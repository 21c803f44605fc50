/*
 * Serializable data describing shop entries for the Inspector: each ShopItem carries common fields
 * plus one details block per item kind.
 */
using UnityEngine;
using System;

[System.Serializable]
public class WeaponItemTypes
{
    public int ItemPrices;
    public float FireRate;
    public float Accuracy;
    public float ReloadSpeed;
}


[System.Serializable]
public class ConsumableItemTypes
{
    public int ItemPrices;
    public int JumlahItem;
}


[System.Serializable]
public class UpgradableItemTypes
{
    public int[] ItemPricesPerLevel;
}

[System.Serializable]
public class ShopItem
{
    public enum ItemTypes { Weapon, ConsumableItem, UpgradeableItem,ItemBundle };
    public enum ItemPrefType { Int, Float };
    public string ItemName;
    public string ItemDescription;
    public Sprite ItemImage;
    public ItemTypes itemTypes;
    public string ItemPref;
    public bool isCash;
    public bool isCashOnly;
    public string itemSKU;

    /// <summary>
    /// Every item serializes all three detail blocks, whatever its itemTypes value.
    /// </summary>
    public WeaponItemTypes weaponItemTypes;
    public ConsumableItemTypes consumableItemTypes;
    public UpgradableItemTypes upgradableItemTypes;

    public bool isAlreadyHave;
    [HideInInspector]
    public string itemCashPrice;
}
