using System.Collections.Generic;

namespace Generic_RFID.Interfaces
{
    public interface IReaderCommandSet
    {
        /// <summary>
        /// Get the query string to request the configuration
        /// </summary>
        /// <returns></returns>
        string GetConfiguration();

        /// <summary>
        /// Receives the raw characters of the reader's reply to GetConfiguration.
        /// </summary>
        void GotConfiguration( List<char> data );

        bool HasChecksum();

        bool HasTagType();

        bool IsValidFrame(List<char> theFrame, out byte tagType, out byte[] tagID);

        /// <summary>
        /// isDecimal says which encoding the characters use when the checksum is computed.
        /// </summary>
        byte GetChecksum( List<char> characters, bool isDecimal );

        List<byte> CharArrayToByteArray( List<char> array );
    }

    /// <summary>
    /// Upload order is StartBatchUpload, then one UploadCustomName per tag, then StopBatchUpload.
    /// </summary>
    public interface IReaderCustomNames
    {
        /// <summary>
        /// Get a query string to start batch upload of custom names
        /// </summary>
        /// <returns>Query string</returns>
        string StartBatchUpload();

        /// <summary>
        /// Get a custom name query string to upload
        /// </summary>
        /// <param name="tagType">The tag type</param>
        /// <param name="tagID">The tag ID</param>
        /// <param name="customName">The custom name</param>
        /// <returns>Query string</returns>
        string UploadCustomName( byte tagType, string tagID, string customName );

        /// <summary>
        /// Get a query string to end the batch 
        /// </summary>
        /// <returns>Query string</returns>
        string StopBatchUpload();
    }
}
