/*
 * Serializable product entry: a general ID, per-store IDs, a product type and the hint amount a
 * purchase adds.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// IAP product.
/// </summary>
[Serializable]
public class IAPProduct 
{
  public string productID;
  public string AppleProductID;
  public string AndroidProductID;
  public ProductType type;
  public int amount;
}
