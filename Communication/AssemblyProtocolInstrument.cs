/*
 * Declares a class with no members in the Communication namespace.
 */
namespace Communication
{
    class AssemblyProtocolInstrument//组装发往仪器的数据协议
    {
    }
}
