/*
 * Reads the 6xx configuration as its base class does, then records that frames from this reader
 * carry a tag type.
 */
namespace Generic_RFID.Utilities
{
    class CommandSet6xx_multi_232 : Commandset6xx_232
    {
        public CommandSet6xx_multi_232(string firmware) : base(firmware)
        {

        }

        public override void DoGetConfig(Communicator communicator)
        {
            base.DoGetConfig(communicator);
            HasTagType = true;
        }
    }
}
