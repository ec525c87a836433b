/*
 * Supplies the display texts of a multi-page settings wizard in English and Dutch. Two
 * string-to-string tables hold the texts under shared keys. The constructor places the tables in a
 * list at the positions given by the Language enum's numeric values, so a list index and an enum
 * value always point to the same language. Each text property looks up its key in the table at
 * index (int)languageSelected every time it is read. Changing SelectLanguage or
 * SelectLanguageStrInput therefore changes all later reads without rebuilding anything, but
 * strings a caller has already copied out keep the language they were read in.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HandheldSettings
{
    /// <summary>
    /// Each instance holds its own copy of both tables and its own selected language, so separate
    /// instances can show different languages. With no access modifier, the class is internal to
    /// its assembly.
    /// </summary>
    class TextWizard57x
    {
        /// <summary>
        /// The numeric value of each member is also the index of its table in listLanguage. Adding
        /// a language means adding a member, a table and an Insert in initLang, all at matching
        /// positions.
        /// </summary>
        public enum Language
        {
            /// <summary>
            /// Set explicitly to 0 so that the English table, which initLang inserts first, sits at
            /// index 0.
            /// </summary>
            EN = 0,
            /// <summary>
            /// Takes the implicit value 1, the index initLang uses for dictNL.
            /// </summary>
            NL,
        };

        /// <summary>
        /// Starts as English. Every text property reads this field on each access rather than
        /// capturing it once.
        /// </summary>
        Language languageSelected = Language.EN;


        /// <summary>
        /// The order of the two calls matters because List.Insert accepts an index only up to the
        /// current Count. Inserting EN at 0 into the empty list raises Count to 1, which makes
        /// index 1 valid for NL; swapping the calls would throw ArgumentOutOfRangeException. A
        /// second run would give [EN, NL, EN, NL]: four entries, with indices 0 and 1 still English
        /// and Dutch.
        /// </summary>
        private void initLang()
        {
            listLanguage.Insert((int)Language.EN, dictEN);
            listLanguage.Insert((int)Language.NL, dictNL);
        }

        /// <summary>
        /// A plain get and set over languageSelected with no validation. A value cast from an int
        /// other than 0 or 1 is accepted here, but the next read of any text property then throws
        /// ArgumentOutOfRangeException from the list indexer.
        /// </summary>
        public Language SelectLanguage { get { return languageSelected; } set { languageSelected = value; } }

        /// <summary>
        /// Converts the language to and from a short culture-style code. The getter yields only
        /// "nl" or "en", and the setter picks Dutch whenever the given text contains "nl" anywhere.
        /// </summary>
        public string SelectLanguageStrInput
        { 
            get 
            {
                // Any value other than NL, including one outside the declared enum range, falls
                // through to "en".
                switch (languageSelected)
                {
                    case Language.NL: return "nl";
                    // EN shares the default branch, so only the two codes can come back.
                    case Language.EN:
                    default: 
                        return "en"; 
                } 
            } 
            set 
            {
                // string.Contains compares ordinally and case-sensitively. "nl", "nl-NL" and
                // "en-nl" select Dutch, while "NL", "en-US", "de" and an empty string all reset
                // the language to English. A null value throws NullReferenceException before
                // either branch runs. Example: setting "nl-BE" and reading back gives "nl".
                if (value.Contains("nl")) { languageSelected = Language.NL; }
                else { languageSelected = Language.EN; } 
            } 
        }

        /// <summary>
        /// English texts by lookup key. The collection initializer calls Add for each pair, so a
        /// repeated key throws ArgumentException when the instance is built. Renaming a key here
        /// requires the same change in dictNL and in the matching property, or that property throws
        /// KeyNotFoundException. The /// lines inside the braces are ordinary comments and add no
        /// entries.
        /// </summary>
        Dictionary<string, string> dictEN = new Dictionary<string, string>()
        {
            {"Error", "Error"},
            {"UsbDriverCheck", "Please check the USB connection and driver"},
            {"UsbPleaseReconnect", "Please reconnect and start the wizard again"},
            
            {"Lid57xDisconnected","The LID57X was disconnected. "},
            {"Lid57xConnectJustOneDevice","Please connect just one LID57x and restart the wizard"},
            {"Lid57xFirmwareVersion", "Current firmware version: "},
            {"Lid57xFirmwareVersionUnsupported","Unsupported firmware version: "},
            {"Lid57xCodeSumUnsupported", "Unsupported codesum version: "},
            {"TimeoutReceiveVersionString", "Timeout on receiving version"},
            {"TimeoutReceiveCodeSumString", "Timeout on receiving codesum version"},
            {"TimeoutReceiveSerialNumber", "Timeout on receiving serial number"},
            {"TimeoutReceiveConfigString", "Timeout on receiving reader config"},
            {"TimeoutReadlistString", "Timeout on receiving reader readist"},
            {"TimeoutFactoryString", "Timeout on receiving reader factory options"},
            {"TimeoutExpansionString", "Timeout on receiving reader expansion settings"},
            {"TimeoutDateTimeString", "Timeout on receiving reader date time settings"},
            {"TimeoutReceivePrefixString", "Timeout on receiving reader USB prefix settings"},
            {"TimeoutReceiveSuffixString", "Timeout on receiving reader USB suffix settings"},

            {"Question", "Question"},
            {"StartExpWiz","Start expansion wizard?"},
            {"QuitWizardQuestion", "Are you sure to quit the 57x settings wizard?"},

            /// Welcome
            {"lblWelcomeTop", "Welcome to the LID57x settings wizard"},
            {"lblWelcomeMid", "This wizard will guide you through the LID57x settings. \n\nUsing this wizard you can edit the settings of your handheld scanner."},
            {"lblWelcomeContinue", "To continue, click Next"},
            
            /// Communcication
            {"wizPagCommunicationPageT", "Communication"}, 
            {"wizPagCommunicationDesc", "Please connect a LID57x series reader via USB to this PC"},
            {"wizPagTestCommunicationPageT", "Communication"},
            {"wizPagTestCommunicationDesc", "Testing communication with the LID57x series RFID reader"},

            /// Readlist
            {"wizPagSelecReadListPageT", "Transponder selection"},
            {"wizPagSelecReadListDesc", "Please select transponder types to read"},
            {"lblReadlistReaderVersion", "Reader version: "},
            {"cbReadlistPsk1", "PSK1"},
            {"cbReadlistPsk2", "PSK2"},
            {"cbReadlistTrovanUnique", "Trovan unique"},
            {"cbReadlistTrovanFlex", "Trovan flex"},
            {"cbReadlistFecava", "Fecava"},
            {"cbReadlistAvidEnc", "Avid encrypted"},
            {"cbReadlistAsk64b", "ASK 64b"},
            {"cbReadlistIsoFdxb", "ISO FDXb"},
            {"cbReadlistHdxRO", "ISO HDX Read only"},
            {"cbReadlistHdxRW", "ISO HDX Read Write"},
            {"itmCmbxIsoDec", "Iso decimal"},
            {"itmCmbxIsoCountry", "Iso country"},
            {"itmCmbxIsoHexadecimal", "Iso hexadecimal"},

            {"wizPagSelectGeneralSettingsPageT", "General settings"},
            {"wizPagSelectGeneralSettingsDesc", "Select genereal settings"},
            {"cbSettGenUseBuzzer", "Use buzzer"},
            {"cbSettGenShowLastCode", "Show last code"},
            {"cbSettGenReadOnlyNewId", "Read only new ID"},
            {"cbSettGenFlashLcdAfterRead", "Flash lcd backlight after read"},
            {"cbSettGenLockList", "Lock list"},
            {"cbSettGenUseLcdBacklight", "Use backlight"},
            {"cbSettGenDeleteLastCode", "Delete last code"},

            {"wizPagSelecSaveT", "Save settings"},
            {"wizPagSelecSaveDesc", "Save tag code  to reader memory options"},
            {"cbSettSaveCodes", "Save codes"},
            {"cbSettSaveDateTime", "With date/time"},
            {"lblSettSaveMemorySize", "Memory size"},
            {"lblSettSaveMemoryState", "Memory state"},
            {"lblSettSaveSavedCodes", "Saved codes"},
            {"lblSettSaveMemIndNoDateTime", "Number of codes without date/time: "},
            {"lblSettSaveMemIndDateTime", "Number of codes with date/time: "},
            {"lblSettSaveMemInd256NoDateTime", "3640"},
            {"lblSettSaveMemInd512NoDateTime","7281"},
            {"lblSettSaveMemInd1024NoDateTime", "14563"},
            {"lblSettSaveMemInd256DateTime", "2184"},
            {"lblSettSaveMemInd512DateTime", "4369"},
            {"lblSettSaveMemInd1024DateTime", "8738"},

            {"wizPagSelecCommSettT", "Communication settings"},
            {"wizPagSelecCommSettDesc", "Set communication options"},
            {"cbSettCommSendChecksum", "Send checksum"},
            {"cbSettCommSendIdComm", "Send ID by comm/CDC"},
            {"cbSettCommSendIdHidUsb", "Send ID by HID USB"},
            {"cbSettCommExp", "Send ID by expansion"},
            {"cbSettCommSendTagtype", "Send tagtype"},
            {"lblSettCommHidUsbPrefix", "HID USB prefix"},
            {"lblSettCommHidUsbSuffix", "HID USB suffix"},

            {"wizPagTestCommExpT", "Expansion test connection"},
            {"wizPagTestCommExpDesc", "Testing communication with the expansion module"},
            {"lblTestCommExp", "Testing communication with the expansion module..."},

            {"wizPagSelectExpOptionsT", "Expansion settings"},
            {"wizPagSelectExpOptionsDesc", "Expansion module settings"},
            {"cbSettExpUseIt", "Use module" },
            {"tbdSettExpMode1", "tbdSettExpMod1" },
            {"tbdSettExpMode2", "tbdSettExpMod2" },
            {"tbdSettExpMode3", "tbdSettExpMod3" },
            {"lblSettExpInfoExpModule", "Information about the module" },
            {"cbSettExpEasySetup", "Easy setup" }
        };

        /// <summary>
        /// Dutch texts under the same keys as dictEN. Several entries, such as StartExpWiz,
        /// lblReadlistReaderVersion, the transponder names and the memory-count strings, keep the
        /// English or numeric text, so those properties return the same string in both languages.
        /// </summary>
        Dictionary<string, string> dictNL = new Dictionary<string, string>()
        {
            {"Error", "Fout"},
            {"UsbDriverCheck", "Controleer USB verbinding en driver a.u.b."},
            {"UsbPleaseReconnect", "Verbind de reader en start de wizard opnieuw a.u.b."},
            
            {"Lid57xDisconnected",              "De LID57x is los gekoppeld. "},
            {"Lid57xConnectJustOneDevice",      "Sluit slechts één LID57x en herstart the wizard a.u.b."},
            {"Lid57xFirmwareVersion",           "Firmware versie in lezer: "},
            {"Lid57xFirmwareVersionUnsupported","Niet ondersteunde firmware versie: "},
            {"Lid57xCodeSumUnsupported",        "Niet onderstuende codesum versie: "},
            {"TimeoutReceiveVersionString",     "Timeout tijdens opvragen versie"},
            {"TimeoutReceiveCodeSumString",     "Timeout tijdens opvragen codesum versie"},
            {"TimeoutReceiveSerialNumber",      "Timeout tijdens opvragen serienummer"},
            {"TimeoutReceiveConfigString",      "Timeout tijdens opvragen reader config"},
            {"TimeoutReadlistString",           "Timeout tijdens opvragen reader leeslijst"},
            {"TimeoutFactoryString",            "Timeout tijdens opvragen reader fabrieksopties"},
            {"TimeoutExpansionString",          "Timeout tijdens opvragen reader uitbreidingsslotopties"},
            {"TimeoutDateTimeString",           "Timeout tijdens opvragen reader date time"},
            {"TimeoutReceivePrefixString",      "Timeout tijdens opvragen reader USB prefix opties"},
            {"TimeoutReceiveSuffixString",      "Timeout tijdens opvragen reader USB suffix opties"},
            
            {"Question", "Vraag"},
            {"StartExpWiz","Start expansion wizard?"},
            {"QuitWizardQuestion",              "Weet u zeker dat u de 57x wizard wil stoppen?"},

            /// Welcome
            {"lblWelcomeTop", "LID57x instellingen wizard"},
            {"lblWelcomeMid", "Deze wizard zal u helpen een LID57x in te stellen. \n\nDeze wizard maakt het mogelijk instellingen te wijzigen aan uw handscanner"},
            {"lblWelcomeContinue", "Om verder te gaan click, klik volgende"},
            
            /// Communcication
            {"wizPagCommunicationPageT", "Communicatie"}, 
            {"wizPagCommunicationDesc", "Sluit a.u.b. een LID57x aan op de pc doormiddel van USB"},
            {"wizPagTestCommunicationPageT", "Communicatie"},
            {"wizPagTestCommunicationDesc", "Verbinding tussen pc en LID57x series RFID reader word getest"},

            /// Readlist
            {"wizPagSelecReadListPageT", "Transponder selectie"},
            {"wizPagSelecReadListDesc", "Selecteer a.u.b. de te lezen transponder types"},
            {"lblReadlistReaderVersion", "Reader version: "},
            {"cbReadlistPsk1", "PSK1"},
            {"cbReadlistPsk2", "PSK2"},
            {"cbReadlistTrovanUnique", "Trovan unique"},
            {"cbReadlistTrovanFlex", "Trovan flex"},
            {"cbReadlistFecava", "Fecava"},
            {"cbReadlistAvidEnc", "Avid encrypted"},
            {"cbReadlistAsk64b", "ASK 64b"},
            {"cbReadlistIsoFdxb", "ISO FDXb"},
            {"cbReadlistHdxRO", "ISO HDX Read only"},
            {"cbReadlistHdxRW", "ISO HDX Read Write"},
            {"itmCmbxIsoDec", "Iso decimal"},
            {"itmCmbxIsoCountry", "Iso country"},
            {"itmCmbxIsoHexadecimal", "Iso hexadecimal"},

            {"wizPagSelectGeneralSettingsPageT", "Instellingen"},
            {"wizPagSelectGeneralSettingsDesc", "Selecteer instellingen"},
            {"cbSettGenUseBuzzer", "Buzzer gebruiken"},
            {"cbSettGenShowLastCode", "Laat laatste code zien"},
            {"cbSettGenReadOnlyNewId", "Lees alleen nieuwe ID's"},
            {"cbSettGenFlashLcdAfterRead", "LCD knipperd na lezen ID"},
            {"cbSettGenLockList", "Readlist beveiligen"},
            {"cbSettGenUseLcdBacklight", "Backlight aan"},
            {"cbSettGenDeleteLastCode", "Verwijder laatste ID van LCD"},

            {"wizPagSelecSaveT", "Opslag instellingen"},
            {"wizPagSelecSaveDesc", "Sla ID's op in intern geheugen"},
            {"cbSettSaveCodes", "Sla ID's op"},
            {"cbSettSaveDateTime", "Met datum/tijd"},
            {"lblSettSaveMemorySize", "Opslag capaciteit"},
            {"lblSettSaveMemoryState", "Geheugen status"},
            {"lblSettSaveSavedCodes", "Opgeslagen ID's"},
            {"lblSettSaveMemIndNoDateTime", "Aantal id's zonder datum/tijd: "},
            {"lblSettSaveMemIndDateTime", "Aantal id's met datum/tijd: "},
            {"lblSettSaveMemInd256NoDateTime", "3640"},
            {"lblSettSaveMemInd512NoDateTime","7281"},
            {"lblSettSaveMemInd1024NoDateTime", "14563"},
            {"lblSettSaveMemInd256DateTime", "2184"},
            {"lblSettSaveMemInd512DateTime", "4369"},
            {"lblSettSaveMemInd1024DateTime", "8738"},

            {"wizPagSelecCommSettT", "Communication instellingen"},
            {"wizPagSelecCommSettDesc", "Stel communicatie opties in"},
            {"cbSettCommSendChecksum", "Zend checksum"},
            {"cbSettCommSendIdComm", "Zend ID via comm/CDC"},
            {"cbSettCommSendIdHidUsb", "Zend ID via HID USB"},
            {"cbSettCommExp", "Zend ID via uitbreidingsmodule"},
            {"cbSettCommSendTagtype", "Zend transpondertype"},
            {"lblSettCommHidUsbPrefix", "HID USB prefix"},
            {"lblSettCommHidUsbSuffix", "HID USB suffix"},

            {"wizPagTestCommExpT", "Uitbreidingsmodule"},
            {"wizPagTestCommExpDesc", "Test verbinding met de uitbreidingsmodule"},
            {"lblTestCommExp", "Verbinding testen.."},

            {"wizPagSelectExpOptionsT", "Uitbreidingsmodule"},
            {"wizPagSelectExpOptionsDesc", "Uitbreidingsmodule instellingen"},
            {"cbSettExpUseIt", "Gebruik uitbreidingsmodule" },
            {"tbdSettExpMode1", "tbdSettExpMod1" },
            {"tbdSettExpMode2", "tbdSettExpMod2" },
            {"tbdSettExpMode3", "tbdSettExpMod3" },
            {"lblSettExpInfoExpModule", "Informatie over de module" },
            {"cbSettExpEasySetup", "Easy setup" }
        };

        /// <summary>
        /// Filled only by initLang. Each table's position must equal its Language value, which is
        /// why every property casts languageSelected to int to index into this list.
        /// </summary>
        private List<Dictionary<string, string>> listLanguage = new List<Dictionary<string, string>>();

        /// <summary>
        /// Field initializers have built both tables by the time this body runs. The selected
        /// language stays English until one of the setters changes it.
        /// </summary>
        public TextWizard57x()
        {
            // C# runs field initializers before the constructor body, so dictEN and dictNL exist
            // here. Without this call listLanguage stays empty, and the first text property read
            // throws ArgumentOutOfRangeException.
            initLang();
        }

        /// <summary>
        /// Every text property follows this pattern: two lookups per read, first the table for the
        /// current language, then a fixed key. If a key is absent there is no fallback to English,
        /// and the indexer throws KeyNotFoundException.
        /// </summary>
        public String Error { get { return listLanguage[(int)languageSelected]["Error"]; } }
        public String UsbDriverCheck { get { return listLanguage[(int)languageSelected]["UsbDriverCheck"]; } }
        public String UsbPleaseReconnect { get { return listLanguage[(int)languageSelected]["UsbPleaseReconnect"]; } }

        
        /// <summary>
        /// This text, like Lid57xFirmwareVersion and the other texts ending in ": ", is returned
        /// with its trailing space intact, so a caller can append a value directly.
        /// </summary>
        public String Lid57xDisconnected { get { return listLanguage[(int)languageSelected]["Lid57xDisconnected"]; } }
        public String Lid57xConnectJustOneDevice { get { return listLanguage[(int)languageSelected]["Lid57xConnectJustOneDevice"]; } }
        public String Lid57xFirmwareVersion { get { return listLanguage[(int)languageSelected]["Lid57xFirmwareVersion"]; } }
        public String Lid57xFirmwareVersionUnsupported { get { return listLanguage[(int)languageSelected]["Lid57xFirmwareVersionUnsupported"]; } }
        public String Lid57xCodeSumUnsupported { get { return listLanguage[(int)languageSelected]["Lid57xCodeSumUnsupported"]; } }
        /// <summary>
        /// From here to TimeoutReceiveSuffixString each property reads the key of the same name,
        /// except TimeoutReceiveDateTimeString.
        /// </summary>
        public String TimeoutReceiveVersionString { get { return listLanguage[(int)languageSelected]["TimeoutReceiveVersionString"]; } }
        public String TimeoutReceiveCodeSumString { get { return listLanguage[(int)languageSelected]["TimeoutReceiveCodeSumString"]; } }
        public String TimeoutReceiveSerialNumber { get { return listLanguage[(int)languageSelected]["TimeoutReceiveSerialNumber"]; } }
        public String TimeoutReceiveConfigString { get { return listLanguage[(int)languageSelected]["TimeoutReceiveConfigString"]; } }
        public String TimeoutReadlistString { get { return listLanguage[(int)languageSelected]["TimeoutReadlistString"]; } }
        public String TimeoutFactoryString { get { return listLanguage[(int)languageSelected]["TimeoutFactoryString"]; } }
        public String TimeoutExpansionString { get { return listLanguage[(int)languageSelected]["TimeoutExpansionString"]; } }
        /// <summary>
        /// Reads the key "TimeoutDateTimeString", the name both tables use, not a key matching the
        /// property name.
        /// </summary>
        public String TimeoutReceiveDateTimeString { get { return listLanguage[(int)languageSelected]["TimeoutDateTimeString"]; } }
        public String TimeoutReceivePrefixString { get { return listLanguage[(int)languageSelected]["TimeoutReceivePrefixString"]; } }
        public String TimeoutReceiveSuffixString { get { return listLanguage[(int)languageSelected]["TimeoutReceiveSuffixString"]; } }

        public String Question { get { return listLanguage[(int)languageSelected]["Question"]; } }
        public String StartExpWiz { get { return listLanguage[(int)languageSelected]["StartExpWiz"]; } }
        /// <summary>
        /// Reads the key "QuitWizardQuestion", which is spelled differently from the property name;
        /// callers must use the property name exactly as written here.
        /// </summary>
        public String QuitWizardQuistion { get { return listLanguage[(int)languageSelected]["QuitWizardQuestion"]; } }
        public String lblWelcomeTop { get { return listLanguage[(int)languageSelected]["lblWelcomeTop"]; } }
        /// <summary>
        /// The stored text contains "\n\n" escape sequences, which reach the caller as two newline
        /// characters.
        /// </summary>
        public String lblWelcomeMid { get { return listLanguage[(int)languageSelected]["lblWelcomeMid"]; } }
        public String lblWelcomeContinue { get { return listLanguage[(int)languageSelected]["lblWelcomeContinue"]; } }
        public String wizPagCommunicationPageT { get { return listLanguage[(int)languageSelected]["wizPagCommunicationPageT"]; } }
        public String wizPagCommunicationDesc { get { return listLanguage[(int)languageSelected]["wizPagCommunicationDesc"]; } }
        /// <summary>
        /// Holds the same text as wizPagCommunicationPageT in each table, so the two properties
        /// return identical strings in either language.
        /// </summary>
        public String wizPagTestCommunicationPageT { get { return listLanguage[(int)languageSelected]["wizPagTestCommunicationPageT"]; } }
        public String wizPagTestCommunicationDesc { get { return listLanguage[(int)languageSelected]["wizPagTestCommunicationDesc"]; } }
        public String wizPagSelecReadListPageT { get { return listLanguage[(int)languageSelected]["wizPagSelecReadListPageT"]; } }
        public String wizPagSelecReadListDesc { get { return listLanguage[(int)languageSelected]["wizPagSelecReadListDesc"]; } }
        public String lblReadlistReaderVersion { get { return listLanguage[(int)languageSelected]["lblReadlistReaderVersion"]; } }
        /// <summary>
        /// From here through itmCmbxIsoHexadecimal the two tables hold identical texts, so changing
        /// the language does not change these results.
        /// </summary>
        public String cbReadlistPsk1 { get { return listLanguage[(int)languageSelected]["cbReadlistPsk1"]; } }
        public String cbReadlistPsk2 { get { return listLanguage[(int)languageSelected]["cbReadlistPsk2"]; } }
        public String cbReadlistTrovanUnique { get { return listLanguage[(int)languageSelected]["cbReadlistTrovanUnique"]; } }
        public String cbReadlistTrovanFlex { get { return listLanguage[(int)languageSelected]["cbReadlistTrovanFlex"]; } }
        public String cbReadlistFecava { get { return listLanguage[(int)languageSelected]["cbReadlistFecava"]; } }
        public String cbReadlistAvidEnc { get { return listLanguage[(int)languageSelected]["cbReadlistAvidEnc"]; } }
        public String cbReadlistAsk64b { get { return listLanguage[(int)languageSelected]["cbReadlistAsk64b"]; } }
        public String cbReadlistIsoFdxb { get { return listLanguage[(int)languageSelected]["cbReadlistIsoFdxb"]; } }
        public String cbReadlistHdxRO { get { return listLanguage[(int)languageSelected]["cbReadlistHdxRO"]; } }
        public String cbReadlistHdxRW { get { return listLanguage[(int)languageSelected]["cbReadlistHdxRW"]; } }
        public String itmCmbxIsoDec { get { return listLanguage[(int)languageSelected]["itmCmbxIsoDec"]; } }
        public String itmCmbxIsoCountry { get { return listLanguage[(int)languageSelected]["itmCmbxIsoCountry"]; } }
        public String itmCmbxIsoHexadecimal { get { return listLanguage[(int)languageSelected]["itmCmbxIsoHexadecimal"]; } }
        public String wizPagSelectGeneralSettingsPageT { get { return listLanguage[(int)languageSelected]["wizPagSelectGeneralSettingsPageT"]; } }
        public String wizPagSelectGeneralSettingsDesc { get { return listLanguage[(int)languageSelected]["wizPagSelectGeneralSettingsDesc"]; } }
        public String cbSettGenUseBuzzer { get { return listLanguage[(int)languageSelected]["cbSettGenUseBuzzer"]; } }
        public String cbSettGenShowLastCode { get { return listLanguage[(int)languageSelected]["cbSettGenShowLastCode"]; } }
        public String cbSettGenReadOnlyNewId { get { return listLanguage[(int)languageSelected]["cbSettGenReadOnlyNewId"]; } }
        public String cbSettGenFlashLcdAfterRead { get { return listLanguage[(int)languageSelected]["cbSettGenFlashLcdAfterRead"]; } }
        public String cbSettGenLockList { get { return listLanguage[(int)languageSelected]["cbSettGenLockList"]; } }
        public String cbSettGenUseLcdBacklight { get { return listLanguage[(int)languageSelected]["cbSettGenUseLcdBacklight"]; } }
        public String cbSettGenDeleteLastCode { get { return listLanguage[(int)languageSelected]["cbSettGenDeleteLastCode"]; } }
        public String wizPagSelecSaveT { get { return listLanguage[(int)languageSelected]["wizPagSelecSaveT"]; } }
        public String wizPagSelecSaveDesc { get { return listLanguage[(int)languageSelected]["wizPagSelecSaveDesc"]; } }
        public String cbSettSaveCodes { get { return listLanguage[(int)languageSelected]["cbSettSaveCodes"]; } }
        public String cbSettSaveDateTime { get { return listLanguage[(int)languageSelected]["cbSettSaveDateTime"]; } }
        public String lblSettSaveMemorySize { get { return listLanguage[(int)languageSelected]["lblSettSaveMemorySize"]; } }
        public String lblSettSaveMemoryState { get { return listLanguage[(int)languageSelected]["lblSettSaveMemoryState"]; } }
        public String lblSettSaveSavedCodes { get { return listLanguage[(int)languageSelected]["lblSettSaveSavedCodes"]; } }
        /// <summary>
        /// Returned with a trailing ": ", matching lblSettSaveMemIndDateTime; both end in a colon
        /// and space in each language.
        /// </summary>
        public String lblSettSaveMemIndNoDateTime { get { return listLanguage[(int)languageSelected]["lblSettSaveMemIndNoDateTime"]; } }
        public String lblSettSaveMemIndDateTime { get { return listLanguage[(int)languageSelected]["lblSettSaveMemIndDateTime"]; } }
        /// <summary>
        /// This property and the five after it return fixed numeric text that is the same in both
        /// tables. Nothing in this class derives these numbers, so a caller needing them as numbers
        /// must parse the strings.
        /// </summary>
        public String lblSettSaveMemInd256NoDateTime { get { return listLanguage[(int)languageSelected]["lblSettSaveMemInd256NoDateTime"]; } }
        public String lblSettSaveMemInd512NoDateTime { get { return listLanguage[(int)languageSelected]["lblSettSaveMemInd512NoDateTime"]; } }
        public String lblSettSaveMemInd1024NoDateTime { get { return listLanguage[(int)languageSelected]["lblSettSaveMemInd1024NoDateTime"]; } }
        public String lblSettSaveMemInd256DateTime { get { return listLanguage[(int)languageSelected]["lblSettSaveMemInd256DateTime"]; } }
        public String lblSettSaveMemInd512DateTime { get { return listLanguage[(int)languageSelected]["lblSettSaveMemInd512DateTime"]; } }
        public String lblSettSaveMemInd1024DateTime { get { return listLanguage[(int)languageSelected]["lblSettSaveMemInd1024DateTime"]; } }
        public String wizPagSelecCommSettT { get { return listLanguage[(int)languageSelected]["wizPagSelecCommSettT"]; } }
        public String wizPagSelecCommSettDesc { get { return listLanguage[(int)languageSelected]["wizPagSelecCommSettDesc"]; } }
        public String cbSettCommSendChecksum { get { return listLanguage[(int)languageSelected]["cbSettCommSendChecksum"]; } }
        public String cbSettCommSendIdComm { get { return listLanguage[(int)languageSelected]["cbSettCommSendIdComm"]; } }
        public String cbSettCommSendIdHidUsb { get { return listLanguage[(int)languageSelected]["cbSettCommSendIdHidUsb"]; } }
        public String cbSettCommExp { get { return listLanguage[(int)languageSelected]["cbSettCommExp"]; } }
        public String cbSettCommSendTagtype { get { return listLanguage[(int)languageSelected]["cbSettCommSendTagtype"]; } }
        public String lblSettCommHidUsbPrefix { get { return listLanguage[(int)languageSelected]["lblSettCommHidUsbPrefix"]; } }
        public String lblSettCommHidUsbSuffix { get { return listLanguage[(int)languageSelected]["lblSettCommHidUsbSuffix"]; } }
        /// <summary>
        /// In Dutch this shares the text "Uitbreidingsmodule" with wizPagSelectExpOptionsT, while
        /// the two English texts differ.
        /// </summary>
        public String wizPagTestCommExpT { get { return listLanguage[(int)languageSelected]["wizPagTestCommExpT"]; } }
        public String wizPagTestCommExpDesc { get { return listLanguage[(int)languageSelected]["wizPagTestCommExpDesc"]; } }
        public String lblTestCommExp { get { return listLanguage[(int)languageSelected]["lblTestCommExp"]; } }
        public String wizPagSelectExpOptionsT { get { return listLanguage[(int)languageSelected]["wizPagSelectExpOptionsT"]; } }
        public String wizPagSelectExpOptionsDesc { get { return listLanguage[(int)languageSelected]["wizPagSelectExpOptionsDesc"]; } }
        public String cbSettExpUseIt { get { return listLanguage[(int)languageSelected]["cbSettExpUseIt"]; } }
        public String tbdSettExpMode1 { get { return listLanguage[(int)languageSelected]["tbdSettExpMode1"]; } }
        public String tbdSettExpMode2 { get { return listLanguage[(int)languageSelected]["tbdSettExpMode2"]; } }
        public String tbdSettExpMode3 { get { return listLanguage[(int)languageSelected]["tbdSettExpMode3"]; } }
        public String lblSettExpInfoExpModule { get { return listLanguage[(int)languageSelected]["lblSettExpInfoExpModule"]; } }
        /// <summary>
        /// Like every other text property, this returns the string from whichever table is selected
        /// at the moment of the read.
        /// </summary>
        public String cbSettExpEasySetup { get { return listLanguage[(int)languageSelected]["cbSettExpEasySetup"]; } }
    }
}
