/*
 * Four members, Hoge 0 through NagaiNamaeNoAitemu 3, numbered by declaration order.
 */
namespace Translation
{
    public enum TestEnum
    {
        Hoge,
        Hage,
        Age,
        NagaiNamaeNoAitemu
    }
}
