/*
 * Contract for building reader command strings: firmware query, configuration fetch through a
 * Communicator, and batched custom-name upload.
 */
using Generic_RFID.Utilities;

namespace Generic_RFID.Interfaces
{
    interface ICommandset
    {
        string GetFirmware();

        void DoGetConfig( Communicator communicator);

        string ClearCustomNames();

        string StartBatch();

        string UploadCustomName( byte tagType, string tagID, string customname );

        string StopBatch();
    }
}
