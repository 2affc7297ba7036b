// Stand-in for the phone: boots the app on the Android host, prints the screen, and takes typed commands (see DESIGN.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

static class Program
{
    static int Main(string[] args)
    {
        var i = Array.IndexOf(args, "--data");
        var data = i >= 0 && i + 1 < args.Length ? args[i + 1] : Path.Combine(Path.GetTempPath(), "canteen-phone");
        using (var phone = new Host.Phone(data))
        {
            Print(phone.Boot(), phone);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                if (words[0] == "quit") break;
                Console.WriteLine("> " + line.Trim());
                string error;
                try { error = Run(phone, words, line.Trim()); }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException || e is ArgumentException) { error = "bad command: " + line.Trim(); }
                Print(error, phone);
            }
        }
        return 0;
    }

    static void Print(string error, Host.Phone phone)
    {
        if (error != null) Console.WriteLine("! " + error);
        Console.WriteLine(phone.Screen());
    }

    static string Run(Host.Phone phone, string[] w, string line)
    {
        int N(int k) => int.Parse(w[k]);
        switch (w[0])
        {
            case "screen": return null;
            case "tap": return phone.Tap(w[1]);
            case "type": return phone.Type(w[1], Rest(line, 2));
            case "item": return phone.Item(w[1], N(2));
            case "hold": return phone.Hold(w[1], N(2));
            case "swipe": return phone.Swipe(w[1], N(2));
            case "pull": return phone.Pull(w[1]);
            case "more": return phone.More(w[1]);
            case "check": return phone.Check(w[1]);
            case "page": return phone.Page(w[1], N(2));
            case "button": return w[1] == "positive" || w[1] == "negative" ? phone.Button(w[1] == "positive") : "button positive|negative";
            case "date": return phone.Date(DateTime.ParseExact(w[1], "yyyy-MM-dd", CultureInfo.InvariantCulture));
            case "back": return phone.Back();
            case "result": return w[1] == "ok" ? phone.Result(true, w.Length > 2 ? Rest(line, 2) : null)
                : w[1] == "cancel" ? phone.Result(false) : "result ok [FILE]|cancel";
            case "start": return phone.Start(w[1], w.Skip(2).ToDictionary(Name, Value));
            case "boot": return phone.BroadcastBoot();
            case "wait": return phone.Wait(double.Parse(w[1], CultureInfo.InvariantCulture));
            case "notification": return phone.Notification(N(1));
            default: return "unknown command " + w[0];
        }
    }

    static string Rest(string line, int words) => Regex.Match(line, @"^(\S+\s+){" + words + @"}(.*)$").Groups[2].Value.Trim();

    static string Name(string extra) => extra.Substring(0, extra.IndexOf('=')).Split(':')[0];

    static object Value(string extra)
    {
        var name = extra.Substring(0, extra.IndexOf('='));
        var value = extra.Substring(name.Length + 1);
        switch (name.Contains(':') ? name.Substring(name.IndexOf(':') + 1) : "")
        {
            case "int": return int.Parse(value, CultureInfo.InvariantCulture);
            case "bool": return bool.Parse(value);
            case "array": return value.Split(',');
            default: return value;
        }
    }
}
