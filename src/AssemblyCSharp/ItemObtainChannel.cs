/*
 * How an item was obtained; LOGIN tags rewards granted at login.
 */
namespace AssemblyCSharp
{
    public enum ItemObtainChannel
    {
        LOGIN
    }
}
