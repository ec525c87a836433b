/*
 * Lists the states of the step-by-step exchanges with the handheld and its expansion module. Every
 * enum starts with TEST_AND_OPEN_COMPORT and ends with ERROR and DONE. The shown test loop stops
 * in either of the last two and names each next state itself, so member order sets no sequence
 * there.
 */
namespace HandheldSettings
{
    /// <summary>
    /// Steps of the communication test: each request is sent, then its reply is awaited.
    /// </summary>
    enum TEST_COMM_STATEMACHINE
    {
        /// <summary>
        /// The test loop reports progress 0 here and goes on to SEND_VERSION; a retry after a
        /// timeout returns here, so the test restarts from the version request.
        /// </summary>
        TEST_AND_OPEN_COMPORT,
        SEND_VERSION,
        WAIT_VERSION,
        SEND_CODESUM_VERSION,
        WAIT_CODESUM_VERSION,
        SEND_CONFIG_C,
        WAIT_CONFIG_C,
        SEND_READLIST,
        WAIT_READLIST,
        SEND_FACTORY,
        WAIT_FACTORY,
        SEND_EXPANSION,
        WAIT_EXPANSION,
        SEND_PREFIX,
        WAIT_PREFIX,
        SEND_SUFFIX,
        WAIT_SUFFIX,
        ERROR,
        DONE
    }

    enum UPDATE_POCKET_SETTINGS_STATEMACHINE
    {
        TEST_AND_OPEN_COMPORT,
        SEND_NEW_CONFIG_C,
        WAIT_NEW_CONFIG_C,
        ERROR,
        DONE
    }

    enum UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE
    {
        TEST_AND_OPEN_COMPORT,
        SEND_NEW_CONFIG_J,
        WAIT_NEW_CONFIG_J,
        ERROR,
        DONE
    }

    /// <summary>
    /// Two SEND states share the single WAIT state that follows them.
    /// </summary>
    enum UPDATE_POCKET_PRE_SUF_STATEMACHINE
    {
        TEST_AND_OPEN_COMPORT,
        SEND_NEW_PREFIX,
        SEND_NEW_SUFFIX,
        WAIT_NEW_PRESUF,
        ERROR,
        DONE
    }

    /// <summary>
    /// The BT and BLE member groups each follow the common AT-mode request.
    /// </summary>
    enum TEST_COMM_EXP_BT_STATEMACHINE
    {
        TEST_AND_OPEN_COMPORT,
        SEND_ATMODE_REQUEST,
        WAIT_ATMODE_REQUEST,
        BT_AT_MODE_AND_NAME_OK,
        BT_WAIT_BLE_VERSION,
        BT_BLE_VERSION_OK,
        BT_WAIT_DISCO_MODE,
        BT_DISCO_MODE_OK,
        BT_WAIT_SECU_MODE,
        BT_SECU_MODE_OK,
        BT_REMOTE_PAIR_TO_WAIT,
        BT_REMOTE_PAIR_OK,
        BLE_AT_MODE_AND_NAME_OK,
        BLE_HID_WAIT_PREFIX,
        BLE_HID_PREFIX_OK,
        BLE_HID_WAIT_SUFFIX,
        BLE_HID_SUFFIX_OK,
        BLE_NOT_SUPPORTED_VERSION,
        BLE_NOT_SUPPORTED_VESION_AND_TYPE,
        BLE_IN_BOOTMODE,
        ERROR,
        DONE
    }

    enum UPDATE_EXP_BLE_STATEMACHINE
    {
        TEST_AND_OPEN_COMPORT,
        SEND_NEW_PREFIX,
        WAIT_NEW_PREFIX,
        SEND_NEW_SUFFIX,
        WAIT_NEW_SUFFIX,
        SEND_NEW_DEV_NAME,
        WAIT_NEW_DEV_NAME,
        ERROR,
        DONE
    }

    /// <summary>
    /// Two name-discovery pairs match the at most two devices that CmdSumExpBT keeps from an
    /// inquiry.
    /// </summary>
    enum SEARCH_BT_DEVICES
    {
        TEST_AND_OPEN_COMPORT,
        SEND_ATMODE_REQUEST,
        WAIT_ATMODE_REQUEST,
        AT_MODE_AND_NAME_OK,
        WAIT_BT_SEARCH,
        BT_SEARCH_DONE,
        BT_NAME_DISCOVERY_WAIT_1,
        BT_NAME_DISCOVERY_DONE_1,
        BT_NAME_DISCOVERY_WAIT_2,
        BT_NAME_DISCOVERY_DONE_2,
        ERROR,
        DONE
    }

    /// <summary>
    /// Only the device name has a SEND state; every later step is a WAIT and an OK state, in the
    /// order name, PIN, discoverability, security, client profile, connectability, pairs, remote
    /// pair, DTR/DSR, server profile.
    /// </summary>
    enum UPDATE_EXP_BT_SETTINGS
    {
        TEST_AND_OPEN_COMPORT,
        SEND_DEVICE_NAME,
        WAIT_DEVICE_NAME,
        DEVICE_NAME_OK,
        WAIT_PIN_OK,
        PIN_OK,
        WAIT_DISCO_SETT,
        DISCO_SETT_OK,
        WAIT_SECU_SETT,
        SECU_SETT_OK,
        WAIT_DEFAULT_CLIENT_PROFILE,
        DEFAULT_CLIENT_PROFILE_OK,
        WAIT_CONNECTABILITY_MODE,
        CONNECTABILITY_MODE_OK,
        WAIT_NUMBER_OF_PAIRS,
        NUMBER_OF_PAIRS_OK,
        WAIT_REMOTE_PAIR,
        REMOTE_PAIR_OK,
        WAIT_DTR_DSR,
        DTR_DSR_OK,
        WAIT_DEFAULT_SERVER_PROFILE,
        DEFAULT_SERVER_PROFILE_OK,
        ERROR,
        DONE
    }
}
