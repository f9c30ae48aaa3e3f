// The start: does the engine's part for the game's first scene, on the engine stand-in. It builds
// the opening scene as its scene file would (the object with ChangingScene and its three logo
// objects, the sound manager, the object with Calling9Games), runs frames until the game loads its
// next scene, and prints what happened.
using System;
using StandIn;
using UnityEngine;

static class Program
{
    static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static void Main()
    {
        Engine.Reset("Opening");
        Console.WriteLine("Scene \"Opening\"");

        SoundPlayScript sound = Inactive("SoundManager").AddComponent<SoundPlayScript>();
        sound.menuBgClip = new AudioClip { name = "menuBg" };
        sound.gameObject.SetActive(true);

        GameObject companyLogo = new GameObject("companyLogo");
        GameObject games9Logo = Inactive("games9Logo");
        GameObject gameSplash = Inactive("gameSplash");
        ChangingScene opening = Inactive("Opening").AddComponent<ChangingScene>();
        opening.companyLogo = companyLogo;
        opening.games9Logo = games9Logo;
        opening.gameSplash = gameSplash;
        opening.gameObject.SetActive(true);

        Inactive("Calling9Games").AddComponent<Calling9Games>().gameObject.SetActive(true);

        Engine.SceneBuilder = level => Console.WriteLine("[{0:F2} s] level \"{1}\" loaded", Time.time, level);
        GameObject[] logos = { companyLogo, games9Logo, gameSplash };
        string shown = "companyLogo";
        Console.WriteLine("[0.00 s] showing companyLogo");
        while (Application.loadedLevelName == "Opening" && Time.time < 60)
        {
            Engine.Frame(0.02f);
            string now = string.Join(", ", Array.ConvertAll(Array.FindAll(logos, l => l != null && l.activeSelf), l => l.name));
            if (now != shown && Application.loadedLevelName == "Opening")
                Console.WriteLine("[{0:F2} s] showing {1}", Time.time, shown = now);
        }
    }
}
