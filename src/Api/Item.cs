namespace Api
{
    /// <summary>
    /// One catalogue item, as read from Resources/items.json; category is a Category name.
    /// </summary>
    public class Item
    {
        public int id;
        public string name;
        public string category;
        public bool can_purchase;
        public int cost_coins;
    }
}
