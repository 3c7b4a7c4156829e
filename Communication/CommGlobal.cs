/*
 * Holds the one static port object that CommSendClass writes instrument commands through.
 */
namespace Communication
{
    public class CommGlobal
    {
        public static CommPortDO instrumentPort;//与仪器通讯的通讯类
    }
}
