// Stand-in for the game's ad manager over its ad networks (banners, native banners and
// interstitials), which is not in the repository and whose networks cannot be reached here:
// each call prints itself as a console line.
using System;

public static class ADManager
{
    public static bool showInterstitial;

    public static void BackPress() => Console.WriteLine("ADManager.BackPress()");

    public static void ShowBanner(int position) => Console.WriteLine($"ADManager.ShowBanner({position})");

    public static void HideBanner() => Console.WriteLine("ADManager.HideBanner()");

    public static void ShowNativeBanner_Small(int width, int height, int position, string name) =>
        Console.WriteLine($"ADManager.ShowNativeBanner_Small({width}, {height}, {position}, {name})");

    public static void ShowNativeBanner_Large(int width, int height, int position, string name) =>
        Console.WriteLine($"ADManager.ShowNativeBanner_Large({width}, {height}, {position}, {name})");

    public static void HideNativeBanner(string name) => Console.WriteLine($"ADManager.HideNativeBanner({name})");
}
