/// <summary>
/// Per-slot item state holding current durability and stack count.
/// </summary>
public struct Information
{
    public int Durability { get; set; }
    public int Nesting { get; set; }
}
