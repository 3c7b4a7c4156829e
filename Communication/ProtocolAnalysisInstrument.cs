/*
 * Declares a member-less class in the Communication namespace.
 */
namespace Communication
{
    class ProtocolAnalysisInstrument//仪器端数据解析
    {
    }
}
