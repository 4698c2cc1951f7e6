/*
 * Delegates that convert an input into a value, one generic and public, the other untyped and
 * internal.
 */
namespace LitJson
{
#pragma warning disable 1591

    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
    delegate object ImporterFunc(object input);

#pragma warning restore 1591
}
