/*
 * Declares an empty public class with no fields, methods or nested types.
 */
namespace Gloss_Global
{
    public class MyEnumStruct
    {


    }
}
