/*
 * Writes a command frame through the shared port and sets FileGlobal.otherOrderFlg to false for
 * command 0xC0 and true for any other command. When there is no port, or anything throws, it
 * clears Opened and raises SetConnected.
 */
namespace Communication
{
    public class CommSendClass
    {
        public static void SendOrderToInstrument(byte[] buff)
        {
            try
            {
                if (CommGlobal.instrumentPort != null)
                {
                    // buff[3] is the command byte; a buffer shorter than four bytes ends up in the
                    // catch.
                    if (buff[3] == 0xc0)
                    {
                        CommGlobal.instrumentPort.Write(buff, buff.Length);
                        Gloss_Global.FileGlobal.otherOrderFlg = false;
                    }
                    else
                    {
                        CommGlobal.instrumentPort.Write(buff, buff.Length);
                        Gloss_Global.FileGlobal.otherOrderFlg = true;
                    }
                }
                else
                {
                    CommPortDO.Opened = false;
                    if (Gloss_Global.MyDelegateEvent.SetConnected != null)
                        Gloss_Global.MyDelegateEvent.SetConnected();
                }
            }
            catch
            {
                CommPortDO.Opened = false;
                if (Gloss_Global.MyDelegateEvent.SetConnected != null)
                    Gloss_Global.MyDelegateEvent.SetConnected();
            }
        }
    }
}
