/*
 * Reads a file, resolved against the app's base directory, into lines. It then splits each line at
 * its first '=' into a Config, so "fov=75=x" gives name "fov" and value "75=x".
 */
using System;
using System.Collections.Generic;
using System.IO;

public class Config {
    public string varName;
    public string value;
}

public static class LoadConfig {
    public static string[] ParseFile(string path) {
        return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, path));
    }

    public static List<Config> ParseConfigurations(string[] lines) {
        List<Config> configs = new List<Config>();
        foreach (string _line in lines) {
            // A line without '=' gives -1 here, and Substring then throws.
            int _i = _line.IndexOf('=');
            configs.Add(new Config { varName = _line.Substring(0, _i), value = _line.Substring(_i + 1) });
        }
        return configs;
    }
}
