/// <summary>
/// Pairs an item with a drop probability and a background string.
/// </summary>
public class DropItem
{
    #region Params
        public Item item;
        public float probality;
        public string background;
    #endregion
}
