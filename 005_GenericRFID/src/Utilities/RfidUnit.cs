/*
 * One unit seen on the RS-485 line: the unit number it answered from and its firmware reply.
 */
namespace Generic_RFID.Utilities
{
    class RfidUnit
    {
        public byte UnitID { get; set; }

        public string FirmwareVersion { get; set; }

        public RfidUnit()
        {
            UnitID = 0;
            FirmwareVersion = "";
        }

        public RfidUnit(byte unitID, string firmwareVersion)
        {
            UnitID = unitID;
            FirmwareVersion = firmwareVersion;
        }
    }
}
