/*
 * Two choices for where a batch begins: the file's first record or the currently selected record.
 */
namespace Reader_CN_Generator.Utilities
{
    public enum BatchStartPosition
    {
        START_AT_FIRST_RECORD_OF_FILE,
        START_AT_CURRENT_SELECTED_RECORD,
    }
}
