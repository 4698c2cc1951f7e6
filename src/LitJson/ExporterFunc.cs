/*
 * Delegates that write an object to a JsonWriter, one generic and public, the other untyped and
 * internal.
 */
namespace LitJson
{
#pragma warning disable 1591

    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
    delegate void ExporterFunc(object obj, JsonWriter writer);

#pragma warning restore 1591
}
