/*
 * Kinds of value a JSON node can hold, numbered String 0 through Null 5.
 */
namespace Boomlagoon.JSON
{
    public enum JSONValueType
    {
        String,
        Number,
        Object,
        Array,
        Boolean,
        Null
    }
}
