using System;
using System.Text;
using UnityEngine;

/// <summary>What a person does with the mouse, by object names; shared by the host and the tests.</summary>
public static class Commands
{
    public static GameObject Find(string name)
    {
        GameObject go = Engine.Find(name);
        if (go == null) throw new ArgumentException("no object named " + name);
        return go;
    }

    /// <summary>The middle of the object's collider, or its position.</summary>
    public static Vector3 Point(GameObject go)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        return box != null ? go.transform.TransformPoint(box.center) : go.transform.position;
    }

    /// <summary>Press on the object and release a frame later.</summary>
    public static void Tap(string name)
    {
        Engine.SetCursor(Point(Find(name)));
        Engine.Press();
        Engine.Frame();
        Engine.Release();
        Engine.Frame();
    }

    /// <summary>
    /// Press on the object, move onto the target in a quarter of a second, keep moving in a small
    /// circle over it for the given seconds, then release.
    /// </summary>
    public static void Drag(string name, string target, float seconds)
    {
        GameObject to = Find(target);
        Vector3 from = Point(Find(name));
        Engine.SetCursor(from);
        Engine.Press();
        Engine.Frame();
        for (float t = 0; t < 0.25f; t += Engine.step)
        {
            Engine.SetCursor(Vector3.Lerp(from, Point(to), t / 0.25f));
            Engine.Frame();
        }
        for (float t = 0; t < seconds; t += Engine.step)
        {
            float a = t * 12f;
            Engine.SetCursor(Point(to) + new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0) * 0.04f);
            Engine.Frame();
        }
        Engine.SetCursor(Point(to));
        Engine.Frame();
        Engine.Release();
        Engine.Frame();
    }

    /// <summary>The object and its active children: name, position, sprite, colour alpha, text.</summary>
    public static string Show(string name)
    {
        StringBuilder s = new StringBuilder();
        Show(Find(name), "", s);
        return s.ToString();
    }

    static void Show(GameObject go, string indent, StringBuilder s)
    {
        s.Append(indent).Append(go.name).Append(go.activeInHierarchy ? "" : " (hidden)").Append(" at ").Append(go.transform.position);
        if (go.transform.localScale.x != 1) s.Append(" scale ").Append(go.transform.localScale.x.ToString("F2"));
        SpriteRenderer r = go.GetComponent<SpriteRenderer>();
        if (r != null && r.enabled) s.Append(" sprite ").Append(r.sprite == null ? "-" : r.sprite.name).Append(" alpha ").Append(r.color.a.ToString("F2"));
        TextMesh text = go.GetComponent<TextMesh>();
        if (text != null) s.Append(" text \"").Append(text.text).Append('"');
        AudioSource audio = go.GetComponent<AudioSource>();
        if (audio != null && audio.clip != null) s.Append(" clip ").Append(audio.clip.name).Append(audio.isPlaying ? " playing" : " stopped");
        ParticleSystem particle = go.GetComponent<ParticleSystem>();
        if (particle != null) s.Append(particle.isPlaying ? " playing" : " stopped");
        s.AppendLine();
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            if (child.activeSelf) Show(child, indent + "  ", s);
        }
    }
}
