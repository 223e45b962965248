namespace Configure_Fennovik_License_Server
{
    /// <summary>
    /// Indexes ConfigFileAccess.varnames and defaultattributes, so the order must match them.
    /// </summary>
    public enum ConfigNames
    {
        use_env,
        license_files,
        dbg_file_name,
        diag_file_loc,
        use_service,
        codemeter_time_server,
        append_flex_log,
        file_location_type,
        check_hostID,
        vendor_port_number,
        server_favourites,
        saved_radio_button,
        analyze_log_warning,
        analyze_logs
    }

    /// <summary>
    /// What bgwStartServer_DoWork hands to bgwStartServer_RunWorkerCompleted: chklmgrd's answer
    /// and "service" or "process".
    /// </summary>
    public class BgwReturnClass
    {
        public string lmgrdRunning;
        public string serverType;
    }

    public delegate void UpdateButton();
}
