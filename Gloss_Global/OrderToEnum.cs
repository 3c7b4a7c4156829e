/*
 * Maps a protocol command byte to its ProtocolType. Bytes 0xC0 to 0xC4 give the PC-to-MCU
 * commands, and 0xA0 to 0xA4 give their MCU-to-PC counterparts. Bytes 0xC5, 0xC6, 0xA6, 0xCA, 0xC7
 * and 0xA7 give the transfer and record-count types. Every other value, including 0xA5, returns
 * pro_Null. No byte yields the two read-calibration types or any member after them.
 */
namespace Gloss_Global
{
    public class OrderToEnum
    {
        public static ProtocolType GetProtocolTypeFromOrder(int value)
        {
            switch (value)
            {
                case 0xc0:
                    return ProtocolType.pro_HandshakePC_MCU;

                case 0xa0:
                    return ProtocolType.pro_HandshakeMCU_PC;

                case 0xc1:
                    return ProtocolType.pro_ReadModelPC_MCU;

                case 0xa1:
                    return ProtocolType.pro_ReadModelMCU_PC;

                case 0xc2:
                    return ProtocolType.pro_CalibrationPC_MCU;

                case 0xa2:
                    return ProtocolType.pro_CalibrationMCU_PC;

                case 0xc3:
                    return ProtocolType.pro_ModifyCalibrationValuesPC_MCU;

                case 0xa3:
                    return ProtocolType.pro_ModifyCalibrationValuesMCU_PC;

                case 0xc4:
                    return ProtocolType.pro_TestPC_MCU;
                case 0xa4:
                    return ProtocolType.pro_TestMCU_PC;

                // 0xC5 yields the answer member, value 13, while 0xC6 yields pro_TranferPC_MCU,
                // value 11.
                case 0xc5:
                    return ProtocolType.pro_TranferPC_MCU_Answer;
                case 0xc6:
                    return ProtocolType.pro_TranferPC_MCU;
                case 0xa6:
                    return ProtocolType.pro_TranferMCU_PC;

                case 0xca:
                    return ProtocolType.pro_TranferPC_MCU_Stop;

                case 0xc7:
                    return ProtocolType.pro_ReadNumberPC_MCU;

                case 0xa7:
                    return ProtocolType.pro_ReadNumberMCU_PC;

                default:
                    return ProtocolType.pro_Null;
            }
        }

    }
}
