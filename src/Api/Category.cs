/*
 * Item categories; Item.category stores one of these names as text, such as "Reward".
 */
namespace Api
{
    public enum Category
    {
        Spinner,
        Reward,
        YouTuber
    }
}
