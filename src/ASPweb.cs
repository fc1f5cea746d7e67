/*
 * Runs a web page that edits a status rule table and server connection settings, both kept in one
 * INI file. The file's directory is read from the registry, and IniFile reads and writes single
 * keys through the Windows profile-string functions. The rules cover five statuses, each with a
 * number, a software version level and a protection colour. Versions and colours are stored as
 * numeric codes and shown as names. Preset profiles fill the table in one step, and
 * GetProfileFromTable reports which preset the current values match. Rules are saved only after
 * CheckNumber, ValidateSoftwareVersion and ValidateStatus all return "OK!".
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using INI;
using System.Web.SessionState;
using System.Drawing;

namespace INI
{
    /// <summary>
    /// Holds only the file path; every read or write goes straight to kernel32 with that path, so
    /// nothing is cached between calls.
    /// </summary>
    public class IniFile
    {
        // declare string
        public string path;

        // include the DllImport and WritePrivateProfileString function in kernel32.dll
        [System.Runtime.InteropServices.
    DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(
            string section, string key, string val, string filePath);

        /// <summary>
        /// Copies at most size characters of the value into retVal, or the default when the section
        /// or key is absent.
        /// </summary>
        [System.Runtime.InteropServices.
         DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key,
           string def, System.Text.StringBuilder retVal, int size, string filePath);

        // constructor
        public IniFile(string INIPath)
        {
            this.path = INIPath;
        }

        // method for writing the value
        public void IniWriteValue(string Section, string Key, string Value)
        {
            // The native return value is discarded, so callers cannot tell whether the write
            // reached the file.
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        // method for reading the value
        public string IniReadValue(string Section, string Key)
        {
            // Values longer than the 255-character buffer come back truncated, and a missing key
            // yields the empty default, so callers receive "" rather than null.
            System.Text.StringBuilder temp = new System.Text.StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp,
                255, this.path);
            return temp.ToString();
        }
    }

}

/// <summary>
/// Server controls are bound from the page markup. In suffixed controls, 1 holds the number, 2 the
/// software version name and 3 the protection colour for each status.
/// </summary>
public class _Default : System.Web.UI.Page, IRequiresSessionState
{
    /// <summary>
    /// A selected value of "0" disables the version dropdowns and enables the server fields; any
    /// other value does the reverse (see ConfigureEnabled).
    /// </summary>
    protected DropDownList ValSource;
    protected CheckBox Autoselect;
    protected TextBox ServerName;
    protected TextBox UserName;
    protected TextBox Password;
    protected Button configRead;
    protected Button configWrite;
    protected DropDownList ProfileL1;
    protected TextBox Healthy1;
    /// <summary>
    /// HL1, CL1, TL1, QL1 and IL1 are markers that CheckNumber shows next to the field that failed.
    /// </summary>
    protected Label HL1;
    protected TextBox Checkup1;
    protected Label CL1;
    protected TextBox Transition1;
    protected Label TL1;
    protected TextBox Quarantine1;
    protected Label QL1;
    protected TextBox Infected1;
    protected Label IL1;
    protected DropDownList Healthy2;
    protected DropDownList Checkup2;
    protected DropDownList Transition2;
    protected DropDownList Quarantine2;
    protected DropDownList Infected2;
    protected DropDownList Healthy3;
    protected DropDownList Checkup3;
    protected DropDownList Transition3;
    protected DropDownList Quarantine3;
    protected DropDownList Infected3;
    protected Button CheckB1;
    protected Button ReadB;
    protected Button WriteB;
    protected Label Status1;
    protected Label Label1;
    protected HtmlForm form1;

    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected HttpApplication ApplicationInstance
    {
        get
        {
            return Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Indexed [row, column]: rows match control suffixes 1–3, and columns run Healthy, Checkup,
    /// Transition, Quarantine, Infected. Rows 1 and 2 hold display names, not stored codes, so the
    /// tables can be compared directly with control text.
    /// </summary>
    private string[,] defaultValues = new string[3,5] {
        { "1", "2", "2", "5", "1000" },
        {SWMajorChanged , SWMajorChanged , SWMajorChanged , SWMajorChanged , SWMajorChanged},
        {SWProtGreen, SWProtOrange, SWProtOrange, SWProtRed,SWProtRed}
    };
    /// <summary>
    /// Same layout as defaultValues; here the version row steps up from Recent to Major Changed
    /// along the statuses.
    /// </summary>
    private string[,] hardValues = new string[3, 5] {
        { "1", "2", "2", "5", "1000" },
        { SWActual , SWMaintenanceChanged , SWMaintenanceChanged, SWMinorChanged , SWMajorChanged },
        { SWProtGreen, SWProtOrange, SWProtOrange, SWProtRed, SWProtRed }
    };
    /// <summary>
    /// Same layout, with larger numbers in the first row than the other presets.
    /// </summary>
    private string[,] softValues = new string[3, 5] {
        { "2", "10", "10", "25", "1000" },
        {SWMajorChanged , SWMajorChanged , SWMajorChanged , SWMajorChanged, SWMajorChanged},
        { SWProtGreen, SWProtOrange, SWProtOrange, SWProtRed, SWProtRed }
    };
    /// <summary>
    /// Display names for version levels; GetSWListNum maps them to the stored codes 0, 10, 100 and
    /// 1000.
    /// </summary>
    const string SWActual = "Recent";
    const string SWMajorChanged = "Major Changed";
    const string SWMinorChanged = "Minor Changed";
    const string SWMaintenanceChanged = "Build Changed";

    /// <summary>
    /// Display names for protection colours, stored as 0, 1 and 2 by GetProtListNum.
    /// </summary>
    const string SWProtGreen = "Green";
    const string SWProtOrange = "Orange";
    const string SWProtRed = "Red";

    /// <summary>
    /// Appended directly to the registry directory, so that directory value must end with a path
    /// separator.
    /// </summary>
    const string CONFIG_LOCATION = "conf.ini";

    private string GetConfigDir()
    {
        // OpenSubKey opens the key read-only and returns null when it does not exist, which is
        // reported here as "".
        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Solveren\\NAC\\CurrentVersion\\Info");
        if (rk == null)
            return "";
        // GetValue returns null when the value is absent; string concatenation in the callers then
        // treats it as empty.
        return (string)rk.GetValue("ConfigDir");
    }
    string GetSWListName(string data)
    {
        // Turns a stored code into a display name; empty or unknown codes show as Recent, e.g.
        // "100" gives "Minor Changed".
        switch (data)
        {
            case "0":
                data = SWActual;
                break;
            case "10":
                data = SWMaintenanceChanged;
                break;
            case "100":
                data = SWMinorChanged;
                break;
            case "1000":
                data = SWMajorChanged;
                break;
            default:
                data = SWActual;
                break;
        }
        return data;
    }
    string GetSWListNum(string s)
    {
        // Inverse of GetSWListName; the codes grow as a version lags further, so comparing them as
        // integers enforces the order. Unknown names give "0".
        switch (s)
        {
            case SWActual:
                return "0";
            case SWMaintenanceChanged:
                return "10";
            case SWMinorChanged:
                return "100";
            case SWMajorChanged:
                return "1000";
            default:
                return "0";
        }
    }
    string GetProtListNum(string s)
    {
        // Green, Orange and Red map to 0, 1 and 2; unknown text maps to "0", the same as Green.
        switch (s)
        {
            case SWProtGreen:
                return "0";
            case SWProtOrange:
                return "1";
            case SWProtRed:
                return "2";
            default:
                return "0";
        }
    }

    string GetProtListName(string data)
    {
        // Unknown or empty codes display as Red, while GetProtListNum turns unknown text into
        // Green's code.
        switch (data)
        {
            case "0":
                data = SWProtGreen;
                break;
            case "1":
                data = SWProtOrange;
                break;
            case "2":
                data = SWProtRed;
                break;
            default:
                data = SWProtRed;
                break;
        }
        return data;
    }
    /// <summary>
    /// Writes all fifteen fields; each column of val feeds one status.
    /// </summary>
    void SetValues(string[,] val)
    {
        Healthy1.Text = val[0, 0];
        Healthy2.Text = val[1, 0];
        Healthy3.Text = val[2, 0];

        Checkup1.Text = val[0, 1];
        Checkup2.Text = val[1, 1];
        Checkup3.Text = val[2, 1];

        Transition1.Text = val[0, 2];
        Transition2.Text = val[1, 2];
        Transition3.Text = val[2, 2];

        Quarantine1.Text = val[0, 3];
        Quarantine2.Text = val[1, 3];
        Quarantine3.Text = val[2, 3];

        Infected1.Text = val[0, 4];
        Infected2.Text = val[1, 4];
        Infected3.Text = val[2, 4];
    }

    bool CompareValues(string[,] val)
    {
        // Exact string comparison, so "01" does not match "1" and the table then counts as Own.
        if ((Healthy1.Text == val[0, 0]) &&
        (Healthy2.Text == val[1, 0]) &&
        (Healthy3.Text == val[2, 0]) &&

        (Checkup1.Text == val[0, 1]) &&
        (Checkup2.Text == val[1, 1]) &&
        (Checkup3.Text == val[2, 1]) &&

        (Transition1.Text == val[0, 2]) &&
        (Transition2.Text == val[1, 2]) &&
        (Transition3.Text == val[2, 2]) &&

        (Quarantine1.Text == val[0, 3]) &&
        (Quarantine2.Text == val[1, 3]) &&
        (Quarantine3.Text == val[2, 3]) &&

        (Infected1.Text == val[0, 4]) &&
        (Infected2.Text == val[1, 4]) &&
        (Infected3.Text == val[2, 4]))
            return true;
        else
            return false;
    }

    private void SetDefault()
    {
        SetValues(defaultValues);
    }

    private void SetHard()
    {
        SetValues(hardValues);
    }

    private void SetSoft()
    {
        SetValues(softValues);
    }

    private void SelectFunction()
    {
        // Own leaves the fields as they are; each preset overwrites all fifteen fields and reruns
        // CheckNumber so Status1 matches the new numbers.
        switch (ProfileL1.SelectedValue)
        {
            case "Own":
                break;
            case "Default":
                SetDefault();
                Status1.Text = CheckNumber();
                break;
            case "Hard":
                SetHard();
                Status1.Text = CheckNumber();
                break;
            case "Soft":
                SetSoft();
                Status1.Text = CheckNumber();
                break;
        }
    }

    /// <summary>
    /// The three presets differ pairwise in the first or second row, so at most one can match and
    /// the order of checks does not change the result.
    /// </summary>
    string GetProfileFromTable()
    {
        if (CompareValues(softValues))
            return "Soft";

        if (CompareValues(hardValues))
            return "Hard";

        if (CompareValues(defaultValues))
            return "Default";

        return "Own";

    }

    /// <summary>
    /// Hides every marker first so an earlier error does not linger, then returns at the first
    /// failure, leaving only that field marked. Only the first four number fields are parsed and
    /// ordered.
    /// </summary>
    string CheckNumber()
    {
        string Message = "Wrong value! The value must be ";

        HL1.Visible = false;
        CL1.Visible = false;
        TL1.Visible = false;
        QL1.Visible = false;
        IL1.Visible = false;
        // Convert.ToInt32 throws on non-digit or empty text and on values outside the int range;
        // each catch marks its own field.
        try { Convert.ToInt32(Healthy1.Text); }
        catch (Exception) { HL1.Visible = true; return (Message + "a number!"); }
        try { Convert.ToInt32(Checkup1.Text); }
        catch (Exception) { CL1.Visible = true; return (Message + "a number!"); }
        try { Convert.ToInt32(Transition1.Text); }
        catch (Exception) { TL1.Visible = true; return (Message + "a number!"); }
        try { Convert.ToInt32(Quarantine1.Text); }
        catch (Exception) { QL1.Visible = true; return (Message + "a number!"); }

        string less = "less than the following number in the column of the status order!";
        string greater = "greater than number entered in the preceding column of the status order!";

        // Example: Healthy 5 and Checkup 2 show HL1 and the "less than" message. Equal neighbours,
        // such as 2 and 2 in the presets, pass.
        if (Convert.ToInt32(Healthy1.Text) > Convert.ToInt32(Checkup1.Text))
        {
            HL1.Visible = true; // Number in Healthy is greater than number in Checkup
            return Message + less;
        }

        if (Convert.ToInt32(Checkup1.Text) < Convert.ToInt32(Healthy1.Text))
        {
            CL1.Visible = true; // Number in Checkup is less than number in Healthy
            return Message + greater;
        }

        // Example: Checkup 10 and Transition 5 show TL1 and the "greater than" message.
        if (Convert.ToInt32(Transition1.Text) < Convert.ToInt32(Checkup1.Text))
        {
            TL1.Visible = true; // Number in Transition is less than number in Checkup
            return Message + greater;
        }

        if (Convert.ToInt32(Quarantine1.Text) < Convert.ToInt32(Transition1.Text))
        {
            QL1.Visible = true; // Number in Quarantine is less than number in Transition
            return Message + greater;
        }


        return "OK!";
    }

    /// <summary>
    /// Compares adjacent statuses from Healthy to Quarantine by version code. Example: Healthy
    /// Build Changed (10) with Checkup Recent (0) fails because 10 &gt; 0.
    /// </summary>
    private string ValidateSoftwareVersion()
    {
        string msg = "Please enter correct values in the \"Software version\" row. Some selected values are not in the correct security order : Recent -> Build Changed-> Minor ver. changed ->  Major ver. changed";

        if (Convert.ToInt32(GetSWListNum(Healthy2.Text)) > Convert.ToInt32(GetSWListNum(Checkup2.Text)))
            return msg;

        if (Convert.ToInt32(GetSWListNum(Checkup2.Text)) > Convert.ToInt32(GetSWListNum(Transition2.Text)))
            return msg;

        if (Convert.ToInt32(GetSWListNum(Transition2.Text)) > Convert.ToInt32(GetSWListNum(Quarantine2.Text)))
            return msg;

        return "OK!";
    }

    /// <summary>
    /// Same pairwise check on colour codes; Orange (1) before Green (0) fails.
    /// </summary>
    private string ValidateStatus()
    {
        string msg = "Please enter correct values in the \"Protection status\" row. Some selected values are not in the correct security order : Greem -> Orange -> Red";

        if (Convert.ToInt32(GetProtListNum(Healthy3.Text)) > Convert.ToInt32(GetProtListNum(Checkup3.Text)))
            return msg;

        if (Convert.ToInt32(GetProtListNum(Checkup3.Text)) > Convert.ToInt32(GetProtListNum(Transition3.Text)))
            return msg;

        if (Convert.ToInt32(GetProtListNum(Transition3.Text)) > Convert.ToInt32(GetProtListNum(Quarantine3.Text)))
            return msg;

        return "OK!";
    }

    private int ValidateData()
    {
        return 0;
    }

    /// <summary>
    /// Reads three keys from each of five sections. Section names must match the spelling
    /// SaveAllRules writes, including the capital in "Infected".
    /// </summary>
    void ReadAllRules()
    {
        string CfgFileDir = GetConfigDir();
        // The error is shown, but reading still goes ahead with the bare file name.
        if (CfgFileDir == "")
        {
            Status1.Text = "ERROR! SOLVEREN Plugin for Cisco NAC is not correctly installed!. Please reinstall plugin.";
            Status1.ForeColor = Color.DarkRed;
        }

        // The version and status keys hold codes, which are converted to display names before they
        // reach the controls.
        IniFile ini = new IniFile(CfgFileDir + CONFIG_LOCATION);
        string data = ini.IniReadValue("healthy", "database");
        Healthy1.Text = data;
        data = ini.IniReadValue("healthy", "version");
        Healthy2.Text = GetSWListName(data);
        data = ini.IniReadValue("healthy", "status");
        Healthy3.Text = GetProtListName(data);

        data = ini.IniReadValue("checkup", "database");
        Checkup1.Text = data;
        data = ini.IniReadValue("checkup", "version");
        Checkup2.Text = GetSWListName(data);
        data = ini.IniReadValue("checkup", "status");
        Checkup3.Text = GetProtListName(data);

        data = ini.IniReadValue("transition", "database");
        Transition1.Text = data;
        data = ini.IniReadValue("transition", "version");
        Transition2.Text = GetSWListName(data);
        data = ini.IniReadValue("transition", "status");
        Transition3.Text = GetProtListName(data);

        data = ini.IniReadValue("quarantine", "database");
        Quarantine1.Text = data;
        data = ini.IniReadValue("quarantine", "version");
        Quarantine2.Text = GetSWListName(data);
        data = ini.IniReadValue("quarantine", "status");
        Quarantine3.Text = GetProtListName(data);

        data = ini.IniReadValue("Infected", "database");
        Infected1.Text = data;
        data = ini.IniReadValue("Infected", "version");
        Infected2.Text = GetSWListName(data);
        data = ini.IniReadValue("Infected", "status");
        Infected3.Text = GetProtListName(data);
    }

    /// <summary>
    /// Writes codes, not display names, for the version and status rows; number fields are saved as
    /// entered, so callers validate first.
    /// </summary>
    void SaveAllRules()
    {
        string CfgFileDir = GetConfigDir();
        IniFile ini = new IniFile(CfgFileDir +CONFIG_LOCATION);
        ini.IniWriteValue("healthy", "database", Healthy1.Text);
        ini.IniWriteValue("healthy", "version", GetSWListNum(Healthy2.Text));
        ini.IniWriteValue("healthy", "status", GetProtListNum(Healthy3.Text));

        ini.IniWriteValue("checkup", "database", Checkup1.Text);
        ini.IniWriteValue("checkup", "version", GetSWListNum(Checkup2.Text));
        ini.IniWriteValue("checkup", "status", GetProtListNum(Checkup3.Text));

        ini.IniWriteValue("transition", "database", Transition1.Text);
        ini.IniWriteValue("transition", "version", GetSWListNum(Transition2.Text));
        ini.IniWriteValue("transition", "status", GetProtListNum(Transition3.Text));

        ini.IniWriteValue("quarantine", "database", Quarantine1.Text);
        ini.IniWriteValue("quarantine", "version", GetSWListNum(Quarantine2.Text));
        ini.IniWriteValue("quarantine", "status", GetProtListNum(Quarantine3.Text));

        ini.IniWriteValue("Infected", "database", Infected1.Text);
        ini.IniWriteValue("Infected", "version", GetSWListNum(Infected2.Text));
        ini.IniWriteValue("Infected", "status", GetProtListNum(Infected3.Text));
    }

    /// <summary>
    /// Any getFromAV value other than "0", including a missing key, selects "10".
    /// </summary>
    void ReadAllSettings()
    {
        Label1.Text = "";
        string CfgFileDir = GetConfigDir();
        IniFile ini = new IniFile(CfgFileDir + CONFIG_LOCATION);
        string data = ini.IniReadValue("settings", "getFromAV");

        if (data == "0")
            ValSource.SelectedValue = "0";
        else
            ValSource.SelectedValue = "10";

        // Called once after ValSource is set and again at the end, because ServerName's enabled
        // state also depends on Autoselect.Checked, which is set below.
        ConfigureEnabled();

        data = ini.IniReadValue("settings", "serverName");
        // Both branches copy the stored text into ServerName, so with autoselect on the box shows
        // the AUTOSELECT marker.
        if (data == "AUTOSELECT")
        {
            Autoselect.Checked = true;
            ServerName.Text = data;
        }
        else
        {
            Autoselect.Checked = false;
            ServerName.Text = data;
        }

        data = ini.IniReadValue("settings", "accessName");
        UserName.Text = data;

        data = ini.IniReadValue("settings", "accessPwd");
        Password.Text = data;

        ConfigureEnabled();
    }
    /// <summary>
    /// The AUTOSELECT marker stands in for the checkbox, and ReadAllSettings recognises it.
    /// </summary>
    void SaveAllSettings()
    {
        string CfgFileDir = GetConfigDir();
        IniFile ini = new IniFile(CfgFileDir +CONFIG_LOCATION);

        ini.IniWriteValue("settings", "getFromAV", ValSource.SelectedValue);
        if (Autoselect.Checked)
            ini.IniWriteValue("settings", "serverName", "AUTOSELECT");
        else
            ini.IniWriteValue("settings", "serverName", ServerName.Text);
        ini.IniWriteValue("settings", "accessName", UserName.Text);

        // An empty password box skips the write, so the stored password is kept.
        if (Password.Text != "")
            ini.IniWriteValue("settings", "accessPwd", Password.Text);
    }
    /// <summary>
    /// Request.Form is empty only on a request without posted fields. Postbacks skip this block, so
    /// the controls keep the posted values and the event handlers act on them.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.Form.ToString() == "")
        {
            ReadAllRules();
            // Must follow ReadAllRules, because GetProfileFromTable reads the controls that
            // ReadAllRules fills.
            ProfileL1.SelectedValue = GetProfileFromTable();
            ReadAllSettings();
        }
    }
    /// <summary>
    /// Replaces whatever is on screen with the file contents, then re-derives the profile and
    /// number status.
    /// </summary>
    protected void ReadB_Click(object sender, EventArgs e)
    {
        ReadAllRules();
        ProfileL1.SelectedValue = GetProfileFromTable();
        Status1.Text = CheckNumber();
    }

    /// <summary>
    /// Runs all three validators and reports the first failure in order: numbers, versions,
    /// colours. Only a full pass saves and re-derives the profile.
    /// </summary>
    protected void WriteB_Click(object sender, EventArgs e)
    {
        string result_number = CheckNumber();
        string result_soft = ValidateSoftwareVersion();
        string result_security = ValidateStatus();

        if (result_number != "OK!")
        {
            Status1.Text = result_number + " Data not saved!";
        }
        else if (result_soft != "OK!")
        {
            Status1.Text = result_soft + " Data not saved!";
        }
        else if (result_security != "OK!")
        {
            Status1.Text = result_security + " Data not saved!";
        }
        else
        {
            SaveAllRules();
            Status1.Text = "Saved!";
            ProfileL1.SelectedValue = GetProfileFromTable();
        }
    }

    protected void ProfileL1_SelectedIndexChanged(object sender, EventArgs e)
    {
        SelectFunction();
    }

    /// <summary>
    /// Same checks as WriteB_Click without saving; on success Status1 shows "OK!".
    /// </summary>
    protected void CheckB1_Click(object sender, EventArgs e)
    {
        string result_number = CheckNumber();
        string result_soft = ValidateSoftwareVersion();
        string result_security = ValidateStatus();

        if (result_number != "OK!")
        {
            Status1.Text = result_number;
        }
        else if (result_soft != "OK!")
        {
            Status1.Text = result_soft;
        }
        else if (result_security != "OK!")
        {
            Status1.Text = result_security;
        }
        else
        {
            Status1.Text = result_number;
            ProfileL1.SelectedValue = GetProfileFromTable();
        }
    }

    /// <summary>
    /// Enables UserName and Password in both branches and disables ServerName only when Autoselect
    /// is checked.
    /// </summary>
    void ConfigureAutoselect()
    {
        if (Autoselect.Checked)
        {
            ServerName.Enabled = false;
            Password.Enabled = true;
            UserName.Enabled = true;
        }
        else
        {
            ServerName.Enabled = true;
            Password.Enabled = true;
            UserName.Enabled = true;
        }
    }

    /// <summary>
    /// Switches between two modes: with "0" the version dropdowns are disabled and the server
    /// fields enabled (ServerName still off under autoselect); otherwise the version dropdowns are
    /// enabled and every server field is disabled.
    /// </summary>
    void ConfigureEnabled()
    {
        bool v;
        if (ValSource.SelectedValue == "0")
        {
            v = false;

            Healthy2.Enabled = v;
            Checkup2.Enabled = v;
            Transition2.Enabled = v;
            Quarantine2.Enabled = v;
            Infected2.Enabled = v;
            v = true;
            Autoselect.Enabled = v;
            UserName.Enabled = v;
            Password.Enabled = v;
            if (Autoselect.Checked)
                v = false;
            ServerName.Enabled = v;
        }
        else
        {
            v = true;
            Healthy2.Enabled = v;
            Checkup2.Enabled = v;
            Transition2.Enabled = v;
            Quarantine2.Enabled = v;
            Infected2.Enabled = v;
            v = false;
            ServerName.Enabled = v;
            UserName.Enabled = v;
            Password.Enabled = v;
            Autoselect.Enabled = v;
        }
    }

    /// <summary>
    /// Re-applies the enabled states whenever the source selection changes.
    /// </summary>
    protected void ValSource_SelectedIndexChanged(object sender, EventArgs e)
    {
        ConfigureEnabled();
    }

    protected void Autoselect_CheckedChanged1(object sender, EventArgs e)
    {
        ConfigureAutoselect();
    }
    /// <summary>
    /// Saves only the settings section; the rule table is unaffected.
    /// </summary>
    protected void configWrite_Click(object sender, EventArgs e)
    {
        SaveAllSettings();
    }

    /// <summary>
    /// Reloads the settings from the file, discarding unsaved edits to them.
    /// </summary>
    protected void configRead_Click(object sender, EventArgs e)
    {
        ReadAllSettings();
    }
}
