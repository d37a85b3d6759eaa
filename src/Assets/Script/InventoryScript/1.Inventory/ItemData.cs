/*
 * Fixed properties of an item kind: name, sprite, stack and durability limits, stat bonuses and
 * description text.
 */
using UnityEngine;

public struct ItemData
{
    public string Name { get; set; }
    public int Type { get; set; }
    public Sprite ItemImage { get; set; }
    public string ItemSpriteName { get; set; }
    public int MaxNesting { get; set; }
    public int MaxDurability { get; set; }
    public int Hp { get; set; }
    public int ATK { get; set; }
    public string Text { get; set; }
}
