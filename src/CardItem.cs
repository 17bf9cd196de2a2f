/*
 * Plain data record pairing an id, item id, count, Item reference and rate value.
 */
using UnityEngine;

public  class CardItem {
    public int id;
    public int itemId;
    public int count;
    public Item item;

    public float rate;

    public void Parse()
    {
    }
}
