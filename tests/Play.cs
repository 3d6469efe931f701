/*
 * Shared helpers that build a fresh scene, step fixed 1/30 s frames and reach objects by path.
 * Triggers and collisions are turned into SendMessage calls that carry the other object's
 * collider. Output swaps Console.Out to capture the printed sound lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the tests share: a fresh scene, frames, the host's messages, and the sound lines printed.
public static class Play
{
    public static void NewScene(Action beforeBuild = null)
    {
        // Prefs and timeScale are reset so a saved or paused test leaves nothing behind.
        // beforeBuild seeds prefs that the build reads, and one frame then runs the startup.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Engine.Clear();
        beforeBuild?.Invoke();
        Scene.Build();
        Engine.Frame(1 / 30f);
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame(1 / 30f);
    }

    public static GameObject Find(string path) => Scene.Find(path);
    public static void Send(string path, string method, object arg = null) => Find(path).SendMessage(method, arg);
    public static void Enter(string path, string other) => Send(path, "OnTriggerEnter", Find(other).GetComponent<Collider>());
    public static void Stay(string path, string other) => Send(path, "OnTriggerStay", Find(other).GetComponent<Collider>());
    public static void Exit(string path, string other) => Send(path, "OnTriggerExit", Find(other).GetComponent<Collider>());
    public static void Hit(string path, string other) => Send(path, "OnCollisionEnter", new Collision(Find(other).GetComponent<Collider>()));
    public static MyGrid Cell(int index) => MyBag.instance.ItemGridsList[index].GetComponent<MyGrid>();
    public static T Get<T>(string path) where T : Component => Find(path).GetComponent<T>();

    public static string Output(Action action)
    {
        TextWriter old = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        // The finally block restores the writer even when the action throws.
        try { action(); } finally { Console.SetOut(old); }
        return writer.ToString();
    }

    // Into the bag, selected, moved to the first free quick slot by the Use button, and taken in hand.
    public static void Equip(int id)
    {
        MyBag.instance.SetItem(1, id, 1);
        MyGrid cell = MyBag.instance.ItemGridsList.Select(g => g.GetComponent<MyGrid>()).First(g => g.Id == id);
        cell.gameObject.SendMessage("OnClick");
        Send("Bag", "Use");
        MyBag.instance.UseItems.First(s => s.GetComponent<UseItem>().id == id).SendMessage("Use");
    }
}
