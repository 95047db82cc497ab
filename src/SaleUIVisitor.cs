/*
 * Extends UIVisitor with transform slots, an effect object and sale data.
 */
using UnityEngine;

public class SaleUIVisitor : UIVisitor
{
    public Transform[] trans;
    public GameObject goVFX;
    public SaleItemData saleItemData;

}
