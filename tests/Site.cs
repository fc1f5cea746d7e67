/*
 * Starts the application under test through the run script with its own port, config folder and
 * registry path, waits until its page answers, and on Dispose stops it and removes the folder.
 * Page wraps one fetched HTML response: it reads field values, enabled state and status text with
 * regular expressions, and Post rebuilds the form from that HTML, submits it and returns the next
 * Page. Site.Rules builds the conf.ini text the tests write and compare against.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

// ./run as a user starts it, on a free port, with its own conf.ini folder and registry.
public sealed class Site : IDisposable
{
    public readonly string ConfigDir = Directory.CreateTempSubdirectory().FullName + "/";
    public readonly string Url;
    readonly Process run;

    public Site() : this(true) { }

    internal Site(bool installed)
    {
        // Binding to port 0 lets the OS pick a free port; the listener is stopped at once so the
        // server can take it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Url = $"http://127.0.0.1:{port}/Default.aspx";
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "run"))) root = Path.GetDirectoryName(root)!;
        var start = new ProcessStartInfo(Path.Combine(root, "run"));
        start.Environment["PORT"] = port.ToString();
        start.Environment["CONFIG_DIR"] = installed ? ConfigDir : "";
        start.Environment["MONO_REGISTRY_PATH"] = ConfigDir + "registry";
        run = Process.Start(start)!;
        // Polls the page every 500 ms; the filter lets 240 failures pass, so a failure on the
        // 241st attempt, about two minutes in, escapes the constructor.
        for (var tries = 0; ; tries++)
        {
            try { Page.Open(Url).Wait(); return; }
            catch when (tries < 240) { Thread.Sleep(500); }
        }
    }

    public string Ini
    {
        get => File.ReadAllText(ConfigDir + "conf.ini");
        set => File.WriteAllText(ConfigDir + "conf.ini", value);
    }

    // The rules as conf.ini holds them: one row each of databases, versions and statuses.
    public static string Rules(string databases, string versions, string statuses)
    {
        string[] sections = { "healthy", "checkup", "transition", "quarantine", "Infected" };
        // Each row must hold at least five space-separated values, one per section in order, or
        // the indexing below throws.
        var rows = new[] { databases, versions, statuses }.Select(r => r.Split(' ')).ToArray();
        // For example, Rules("1 2 2 5 1000", ...) begins "[healthy]\ndatabase=1\nversion=...";
        // every section ends with a blank line, which is why tests compare trimmed text.
        return string.Concat(sections.Select((s, i) =>
            $"[{s}]\ndatabase={rows[0][i]}\nversion={rows[1][i]}\nstatus={rows[2][i]}\n\n"));
    }

    public void Dispose()
    {
        Process.Start("kill", run.Id.ToString())!.WaitForExit(); // run stops both servers
        // If the process is still running after ten seconds, its whole tree is killed before the
        // folder is deleted.
        if (!run.WaitForExit(10000)) run.Kill(entireProcessTree: true);
        Directory.Delete(ConfigDir, true);
    }
}

// The page as a browser holds it, and its form posted back as a browser posts it.
public sealed class Page
{
    static readonly HttpClient Http = new();
    readonly string url, html;

    Page(string url, string html) { this.url = url; this.html = html; }

    public static async Task<Page> Open(string url) => new(url, await Http.GetStringAsync(url));

    /// <summary>
    /// Matches the first input or select whose name attribute equals the name; with no match the
    /// result is empty, which Enabled reads as enabled.
    /// </summary>
    string Tag(string name) => Regex.Match(html, $"<(input|select)[^>]* name=\"{name}\"[^>]*>").Value;

    public bool Enabled(string name) => !Tag(name).Contains("disabled=");

    // An input's value (a check box's "on" when checked), or a drop-down's selected option.
    public string? Value(string name)
    {
        var tag = Tag(name);
        if (tag.StartsWith("<select"))
        {
            var options = Regex.Match(html, $"<select[^>]* name=\"{name}\".*?</select>", RegexOptions.Singleline).Value;
            // Expects selected before value in the option tag; with no selected option the first
            // option's value is used, as a browser shows it.
            var selected = Regex.Match(options, "<option selected=\"selected\" value=\"([^\"]*)\"");
            return WebUtility.HtmlDecode((selected.Success ? selected : Regex.Match(options, "value=\"([^\"]*)\"")).Groups[1].Value);
        }
        if (tag.Contains("type=\"checkbox\""))
            return tag.Contains("checked=") ? "on" : null;
        return WebUtility.HtmlDecode(Regex.Match(tag, "value=\"([^\"]*)\"").Groups[1].Value);
    }

    public string Text(string id) =>
        WebUtility.HtmlDecode(Regex.Match(html, $"<span id=\"{id}\"[^>]*>(.*?)</span>").Groups[1].Value);

    public bool Shows(string id) => html.Contains($"id=\"{id}\"");

    // Posts the enabled fields, then the changes: a button pressed, or __EVENTTARGET for a postback.
    public async Task<Page> Post(params (string Name, string? Value)[] changes)
    {
        // Hidden inputs are collected too, so page state goes back with each post; ToDictionary
        // throws if two fields share a name.
        var form = Regex.Matches(html, "<(?:input|select)[^>]* name=\"([^\"]+)\"")
            .Select(m => m.Groups[1].Value)
            .Where(n => Enabled(n) && !Tag(n).Contains("type=\"submit\""))
            .ToDictionary(n => n, Value);
        foreach (var (name, value) in changes) form[name] = value;
        // Null values are left out, so an unchecked box is not sent at all.
        var content = new FormUrlEncodedContent(form.Where(f => f.Value != null)!);
        // A non-success status throws rather than returning an error page.
        var response = (await Http.PostAsync(url, content)).EnsureSuccessStatusCode();
        return new(url, await response.Content.ReadAsStringAsync());
    }
}
