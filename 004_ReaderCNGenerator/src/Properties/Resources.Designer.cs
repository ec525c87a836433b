namespace Reader_CN_Generator.Properties
{


    /// <summary>
    ///   Een sterk getypeerde resourceklasse voor het opzoeken van gelokaliseerde tekenreeksen e.d.
    /// </summary>
    // Door deze klasse is automatisch gegenereerd door de StronglyTypedResourceBuilder
    // -klasse via een hulpprogramma zoals ResGen of Visual Studio.
    // Als u een lid wilt toevoegen of verwijderen, bewerkt u het .ResX-bestand en voert u ResGen
    // opnieuw uit met de optie /str, of u bouwt uw VS-project opnieuw.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   Retourneert de in de cache opgeslagen ResourceManager-instantie die door deze klasse wordt gebruikt.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Reader_CN_Generator.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Met deze eigenschap overschrijft u de huidige draadeigenschap CurrentUICulture voor
        ///   alle resourcetoewijzingen door deze sterk getypeerde resourceklasse te gebruiken.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap archive_play
        {
            get
            {
                object obj = ResourceManager.GetObject("archive_play", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap archive_stop
        {
            get
            {
                object obj = ResourceManager.GetObject("archive_stop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap dialog_cancel_5
        {
            get
            {
                object obj = ResourceManager.GetObject("dialog_cancel_5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap dialog_ok_apply_2
        {
            get
            {
                object obj = ResourceManager.GetObject("dialog_ok_apply_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap document_import_3
        {
            get
            {
                object obj = ResourceManager.GetObject("document_import_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap document_new_8
        {
            get
            {
                object obj = ResourceManager.GetObject("document_new_8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap document_save_5
        {
            get
            {
                object obj = ResourceManager.GetObject("document_save_5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Cysavex_ID_693x152_transparant
        {
            get
            {
                object obj = ResourceManager.GetObject("Cysavex_ID_693x152_transparant", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap edit_append_1
        {
            get
            {
                object obj = ResourceManager.GetObject("edit_append_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap import
        {
            get
            {
                object obj = ResourceManager.GetObject("import", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap import_from_reader
        {
            get
            {
                object obj = ResourceManager.GetObject("import_from_reader", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap index_transparent
        {
            get
            {
                object obj = ResourceManager.GetObject("index_transparent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap insert_text_2
        {
            get
            {
                object obj = ResourceManager.GetObject("insert_text_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap led_green_off
        {
            get
            {
                object obj = ResourceManager.GetObject("led_green_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap led_green_on
        {
            get
            {
                object obj = ResourceManager.GetObject("led_green_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap led_red_off
        {
            get
            {
                object obj = ResourceManager.GetObject("led_red_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap led_red_on
        {
            get
            {
                object obj = ResourceManager.GetObject("led_red_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap LID5xx_download
        {
            get
            {
                object obj = ResourceManager.GetObject("LID5xx_download", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap LID5xx_upload
        {
            get
            {
                object obj = ResourceManager.GetObject("LID5xx_upload", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap nederland
        {
            get
            {
                object obj = ResourceManager.GetObject("nederland", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap refresh_small
        {
            get
            {
                object obj = ResourceManager.GetObject("refresh_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap save
        {
            get
            {
                object obj = ResourceManager.GetObject("save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon Soft57x_NET
        {
            get
            {
                object obj = ResourceManager.GetObject("Soft57x_NET", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap start_batch
        {
            get
            {
                object obj = ResourceManager.GetObject("start_batch", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap stop_batch
        {
            get
            {
                object obj = ResourceManager.GetObject("stop_batch", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap united_kingdom
        {
            get
            {
                object obj = ResourceManager.GetObject("united_kingdom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Zoekt een gelokaliseerde resource van een type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap us_and_gb
        {
            get
            {
                object obj = ResourceManager.GetObject("us_and_gb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
