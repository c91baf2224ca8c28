/*
 * Holds the window's user-scoped settings as string properties over the ApplicationSettingsBase
 * indexer, each keyed by its own property name and given a default by attribute. One shared,
 * synchronized instance is reached through Default. Callers read and set properties on it, then
 * call Save to persist them. Save first writes every property back to itself before the base class
 * writes the file.
 */
namespace ClientUI.Properties
{
    /// <summary>
    /// User settings of the window: the output folder and the "y"/"n" switches of the output files.
    /// Save() keeps them in the user's user.config, so they survive a restart.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so its members can be used from several threads; it is
        /// built once, when the class is first used.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Mono writes every setting not set since the start as an empty value; setting each to its
        /// own value first keeps them.
        /// </summary>
        public override void Save()
        {
            foreach (global::System.Configuration.SettingsProperty p in this.Properties)
            {
                // Reading through the indexer gives the loaded or default value, and writing it
                // back counts the property as set for this run.
                this[p.Name] = this[p.Name];
            }
            // This runs after the loop, so the base write sees every property as set.
            base.Save();
        }

        /// <summary>
        /// The default is relative, so where the folder lands depends on the process's working
        /// directory until the user picks another.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@".\Output")]
        public string OutputDirectory
        {
            get
            {
                // The string key must match the property's name exactly; a key with no such
                // setting makes the indexer throw.
                return ((string)(this["OutputDirectory"]));
            }
            set
            {
                this["OutputDirectory"] = value;
            }
        }

        /// <summary>
        /// This switch defaults to "y", as does summary_output_results, while the other switches
        /// default to "n". Nothing here checks that a stored value is one of the two.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"y")]
        public string log_results
        {
            get
            {
                return ((string)(this["log_results"]));
            }
            // Setters store the value as given, with no trimming or case change, so "Y" and "y"
            // stay distinct.
            set
            {
                this["log_results"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"n")]
        public string log_cycleresults
        {
            get
            {
                return ((string)(this["log_cycleresults"]));
            }
            set
            {
                this["log_cycleresults"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"n")]
        public string log_vhfinal
        {
            get
            {
                return ((string)(this["log_vhfinal"]));
            }
            set
            {
                this["log_vhfinal"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"n")]
        public string log_vhsteps
        {
            get
            {
                return ((string)(this["log_vhsteps"]));
            }
            set
            {
                this["log_vhsteps"] = value;
            }
        }

        /// <summary>
        /// The "y" default applies only while user.config holds no saved value for this key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"y")]
        public string summary_output_results
        {
            get
            {
                return ((string)(this["summary_output_results"]));
            }
            set
            {
                this["summary_output_results"] = value;
            }
        }

        /// <summary>
        /// Like every switch, a change here lasts past a restart only once Save has run.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"n")]
        public string log_techpacksales
        {
            get
            {
                return ((string)(this["log_techpacksales"]));
            }
            set
            {
                this["log_techpacksales"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"n")]
        public string log_techpacksfx
        {
            get
            {
                return ((string)(this["log_techpacksfx"]));
            }
            set
            {
                this["log_techpacksfx"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"n")]
        public string log_vehsteps
        {
            get
            {
                return ((string)(this["log_vehsteps"]));
            }
            set
            {
                this["log_vehsteps"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"n")]
        public string log_ArrayValues
        {
            get
            {
                return ((string)(this["log_ArrayValues"]));
            }
            set
            {
                this["log_ArrayValues"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"n")]
        public string ccm_input
        {
            get
            {
                return ((string)(this["ccm_input"]));
            }
            set
            {
                this["ccm_input"] = value;
            }
        }

        /// <summary>
        /// This is read and written as text like the rest, and this class gives the value no
        /// meaning of its own.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"n")]
        public string de_activate_text_files
        {
            get
            {
                return ((string)(this["de_activate_text_files"]));
            }
            set
            {
                this["de_activate_text_files"] = value;
            }
        }
    }
}
