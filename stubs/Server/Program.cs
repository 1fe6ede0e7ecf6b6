// Stand-in for the game's own server, which is not rebuilt: an HTTP server on a loopback port with
// the four endpoints the game's URLs name. Requests carry the form field "param", AES text of JSON
// (the game's cipher and key placeholders); answers are AES text of JSON with "result_code" as
// ServerCodeTypes numbers it. Saves are kept per user_account in a file; coupons come from
// coupons.json, and the one-time codes used are recorded.
//   dotnet run --project stubs/Server [-- port]      (SERVER_PORT, default 8787; SERVER_DATA_DIR, default ./server-data)
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public class GameServer
{
    // The key placeholders of src/DDCouponPanel.cs and src/DDMainScene.cs, as the game passes them.
    const string CouponKey = "SECURITY_KEY_PLACEHOLDER";
    const string SaveKey = "AES256_KEY_PLACEHOLDER_32_CHARS_";

    class Coupon
    {
        public string code { get; set; }
        public int reward { get; set; }
        public int pack { get; set; }
        public bool repeatable { get; set; }
        public bool expired { get; set; }
    }

    class State
    {
        public Dictionary<string, string> Saves { get; set; } = new Dictionary<string, string>();
        public List<string> UsedCodes { get; set; } = new List<string>();
    }

    readonly HttpListener m_listener = new HttpListener();
    readonly List<Coupon> m_coupons;
    readonly string m_stateFile;
    readonly State m_state;
    readonly object m_lock = new object();

    public GameServer(int port, string dataFolder, string couponFile)
    {
        m_coupons = JsonSerializer.Deserialize<List<Coupon>>(File.ReadAllText(couponFile));
        Directory.CreateDirectory(dataFolder);
        m_stateFile = Path.Combine(dataFolder, "server-state.json");
        m_state = File.Exists(m_stateFile) ? JsonSerializer.Deserialize<State>(File.ReadAllText(m_stateFile)) : new State();
        m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
    }

    public void Start()
    {
        m_listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop() { m_listener.Close(); }

    void Serve()
    {
        while (m_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = m_listener.GetContext(); }
            catch (Exception) { return; }
            try { Answer(context); }
            catch (Exception e) { Console.Error.WriteLine(e.Message); context.Response.StatusCode = 400; context.Response.Close(); }
        }
    }

    void Answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
        string param = body.Split('&').Select(p => p.Split('=', 2)).Where(p => p[0] == "param").Select(p => WebUtility.UrlDecode(p[1])).FirstOrDefault();
        string key = path.StartsWith("/coupon/") ? CouponKey : SaveKey;
        Hashtable request = (Hashtable)DDMiniJSON.JsonDecode(DDAES256Cipher.AES_decrypt(param, key));

        Hashtable reply;
        lock (m_lock)
        {
            switch (path)
            {
                case "/api/save": reply = Save(request); break;
                case "/api/load": reply = Load(request); break;
                case "/coupon/check": reply = CheckCoupon(request); break;
                case "/coupon/save": reply = SaveCoupon(request); break;
                default: context.Response.StatusCode = 404; context.Response.Close(); return;
            }
            File.WriteAllText(m_stateFile, JsonSerializer.Serialize(m_state));
        }
        Console.WriteLine(path + " " + reply["result_code"]);
        byte[] bytes = Encoding.UTF8.GetBytes(DDAES256Cipher.AES_encrypt(DDMiniJSON.JsonEncode(reply), key));
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    static Hashtable Result(ServerCodeTypes code)
    {
        Hashtable reply = new Hashtable();
        reply["result_code"] = (int)code;
        return reply;
    }

    static string Text(Hashtable request, string name) { return request[name] == null ? "" : request[name].ToString(); }

    Hashtable Save(Hashtable request)
    {
        string account = Text(request, "user_account");
        if (account == "") return Result(ServerCodeTypes.ACCOUNT_EMPTY);
        if (request["main_data"] == null) return Result(ServerCodeTypes.ERROR_DATA_EMPTY);
        // The save is kept as JSON text and handed back as a string.
        m_state.Saves[account] = request["main_data"] is string s ? s : DDMiniJSON.JsonEncode(request["main_data"]);
        return Result(ServerCodeTypes.DBMS_NO_ERROR);
    }

    Hashtable Load(Hashtable request)
    {
        string account = Text(request, "user_account");
        if (account == "") return Result(ServerCodeTypes.ACCOUNT_EMPTY);
        if (!m_state.Saves.TryGetValue(account, out string data)) return Result(ServerCodeTypes.ACCOUNT_NOTEXIST);
        Hashtable reply = Result(ServerCodeTypes.DBMS_NO_ERROR);
        reply["main_data"] = data;
        return reply;
    }

    Hashtable CheckCoupon(Hashtable request)
    {
        string code = Text(request, "coupon_num");
        if (code == "") return Result(ServerCodeTypes.ERROR_COUPON_EMPTY);
        Coupon coupon = m_coupons.FirstOrDefault(c => c.code == code);
        if (coupon == null) return Result(ServerCodeTypes.ERROR_COUPON_NOTEXIST);
        if (coupon.expired) return Result(ServerCodeTypes.ERROR_COUPON_EXPIRE);
        if (!coupon.repeatable && m_state.UsedCodes.Contains(code)) return Result(ServerCodeTypes.ERROR_COUPON_USED);
        Hashtable reply = Result(ServerCodeTypes.DBMS_NO_ERROR);
        reply["reward_value"] = coupon.reward;
        reply["coupon_pack"] = coupon.pack;
        reply["repeat_yn"] = coupon.repeatable ? "Y" : "N";
        return reply;
    }

    /// <summary>Records a one-time code as used; a second use is refused.</summary>
    Hashtable SaveCoupon(Hashtable request)
    {
        string code = Text(request, "coupon_num");
        Coupon coupon = m_coupons.FirstOrDefault(c => c.code == code);
        if (coupon == null) return Result(ServerCodeTypes.ERROR_COUPON_NOTEXIST);
        if (m_state.UsedCodes.Contains(code)) return Result(ServerCodeTypes.ERROR_COUPON_USED);
        m_state.UsedCodes.Add(code);
        return Result(ServerCodeTypes.DBMS_NO_ERROR);
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : int.Parse(Environment.GetEnvironmentVariable("SERVER_PORT") ?? "8787");
        GameServer server = new GameServer(port, Environment.GetEnvironmentVariable("SERVER_DATA_DIR") ?? "server-data", Path.Combine(AppContext.BaseDirectory, "coupons.json"));
        server.Start();
        Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/ (api/save, api/load, coupon/check, coupon/save)");
        Thread.Sleep(Timeout.Infinite);
    }
}
