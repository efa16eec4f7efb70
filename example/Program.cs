// Starts Angry Plane: one scripted session through both scenes, printing what each job does.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

int Until(Func<bool> done)
{
    int frames = 0;
    for (; !done() && frames < 1000; frames++)
    {
        Engine.Frame();
    }
    return frames;
}

string Heard()
{
    var sounds = string.Join(", ", AudioSource.played.Distinct());
    AudioSource.played.Clear();
    return sounds;
}

string Look(string name) => $"color {GameObject.Find(name).GetComponent<SpriteRenderer>().color.r}, scale {GameObject.Find(name).transform.localScale.x}";

string Text(string name) => GameObject.Find(name).GetComponent<GUIText>().text;

void Release(string name)
{
    Engine.Send(GameObject.Find(name), "OnMouseUp");
    Console.WriteLine($"{name} released: {Look(name)}, SoundBoolean {PlayerPrefs.GetInt("SoundBoolean")}; heard [{Heard()}]");
}

void Menu()
{
    Engine.Frame();
    Console.WriteLine($"Menu: \"{Text("Highscore")}\", numberLandscape {PlayerPrefs.GetInt("numberLandscape")}");
}

GameObject Play()
{
    Engine.Send(GameObject.Find("PlayButton"), "OnMouseDown");
    Console.WriteLine($"PlayButton pressed: {Look("PlayButton")}");
    Release("PlayButton");
    var frames = Until(() => Engine.scene == "GameScene");
    Console.WriteLine($"{Engine.scene} loaded after {frames} frames of the opening cloud");
    Engine.Frame();
    Console.WriteLine($"Showing {string.Join(", ", Object.FindObjectsOfType<Transform>().Select(t => t.gameObject.name).Where(n => n.StartsWith("landscape")).Distinct())}");
    return GameObject.Find("Player");
}

void Dive(GameObject plane, string way)
{
    Engine.Frame();
    Console.WriteLine($"Dive by {way}: velocity {plane.GetComponent<Rigidbody2D>().velocity.y:0.00}; heard [{Heard()}]");
}

void GameOver(GameObject plane)
{
    var names = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject.name.Replace("(Clone)", "")).ToList();
    Console.WriteLine($"Live: {string.Join(", ", names.Distinct().Select(n => $"{names.Count(m => m == n)} {n}"))}");
    Console.WriteLine($"Score \"{Text("Score")}\", Highscore {PlayerPrefs.GetInt("Highscore")}, camera {GameObject.Find("Main Camera").transform.position.x - plane.transform.position.x:0.0} ahead");
    Console.WriteLine($"{Until(() => Engine.scene == "Menu")} frames later: {Engine.scene}");
    Menu();
}

Engine.Load("Menu");
Menu();
Console.Write("Inside the cooldown: ");
Release("SoundButton");
for (int i = 0; i < 2; i++)
{
    var frames = 0;
    Until(() => frames++ == 10);
    Release("SoundButton");
    Console.WriteLine($"Saved: {string.Join(" ", File.ReadAllLines(PlayerPrefs.path))}");
}
Engine.Send(GameObject.Find("MoreAppsButton"), "OnMouseDown");
Release("MoreAppsButton");
Console.WriteLine($"Opened {Application.openedURLs.Last()}");

var plane = Play();
Console.WriteLine($"Lands on a rocket after {Until(() => AudioSource.played.Contains("Rocket"))} frames: heard [{Heard()}], velocity {plane.GetComponent<Rigidbody2D>().velocity.y:0.00}");
Input.mouseButtonsDown.Add(0);
Dive(plane, "click");
Console.WriteLine($"Below -4.25 after {Until(() => GameObject.Find("cloudOpen") != null)} frames, at y {plane.transform.position.y:0.00}: game-over cloud shown, heard [{Heard()}]");
GameOver(plane);

plane = Play();
Until(() => plane.transform.position.x > -1.5f);
Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
Dive(plane, "touch");
Console.WriteLine($"Explosion after {Until(() => AudioSource.played.Contains("Bang"))} frames at {GameObject.Find("Explosion(Clone)").transform.position}: heard [{Heard()}], plane shown {plane.activeSelf}, game-over cloud shown {GameObject.Find("cloudOpen") != null}");
GameOver(plane);
PlayerPrefs.Save();
