// The host's `show`: what a player would see of the active objects, one a line, indented under
// their parents. Map tiles are left out unless asked for by name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Shown
{
    /// <summary>
    /// A name that found nothing prints only the message. Otherwise the scene's name comes first,
    /// then either the named object's subtree or that of every active root.
    /// </summary>
    public static void Print(GameObject under, string name)
    {
        if (name != null && under == null) { Host.Out.WriteLine("no active object named " + name); return; }
        Host.Out.WriteLine("scene " + Engine.ActiveScene);
        IEnumerable<GameObject> roots = under != null ? new[] { under }
            : Engine.Objects.Where(o => o.transform.parent == null && o.activeInHierarchy);
        // Tiles are shown only when the named object is itself a tile; naming an object above some
        // tiles still leaves them out.
        foreach (GameObject go in roots) Walk(go, 0, under != null && under.GetComponent<ClickableTile>() != null);
    }

    static void Walk(GameObject go, int depth, bool tiles)
    {
        // An inactive object is skipped with its whole subtree, and so is a tile when tiles is
        // false.
        if (!go.activeInHierarchy || (!tiles && go.GetComponent<ClickableTile>() != null)) return;
        // Each depth level indents two spaces, so a grandchild starts four spaces in.
        Host.Out.WriteLine(new string(' ', depth * 2) + go.name + Describe(go));
        for (int i = 0; i < go.transform.childCount; i++) Walk(go.transform.GetChild(i).gameObject, depth + 1, tiles);
    }

    /// <summary>
    /// Each component adds at most one part, taken from the first case it matches, in component
    /// order. For example, a plain Btn gives only "button", because its Image has the "button"
    /// sprite. An image whose sprite name ends in "bar" with fillAmount 0.25 gives "xp bar 0.25".
    /// </summary>
    public static string Describe(GameObject go)
    {
        List<string> parts = new List<string>();
        foreach (Component c in go.GetComponents())
        {
            switch (c)
            {
                case Text t: parts.Add("\"" + t.text + "\""); break;
                case TextMesh t: parts.Add("\"" + t.text + "\""); break;
                // The "bar" case comes before the plain sprite case, so bar images show their fill
                // instead of "sprite ...".
                case Image i when i.sprite != null && i.sprite.name.EndsWith("bar"): parts.Add(i.sprite.name + " " + i.fillAmount.ToString("0.00")); break;
                case Image i when i.sprite != null && i.sprite.name != "button": parts.Add("sprite " + i.sprite.name); break;
                case SpriteRenderer r when r.sprite != null: parts.Add("sprite " + r.sprite.name + (r.color.a < 1 ? " (see-through)" : "")); break;
                case Animator a when a.state != "": parts.Add("animator " + a.state); break;
                case Button b: parts.Add(b.enabled ? "button" : "button disabled"); break;
                case Scrollbar s: parts.Add("scrollbar " + s.value.ToString("0.00")); break;
                case ScrollSnapRect s: parts.Add("page " + s._currentPage); break;
                case Camera cam: parts.Add("camera at " + cam.transform.position + " size " + cam.orthographicSize.ToString("0.00")); break;
                case AudioSource a when a.clip != null: parts.Add("music " + a.clip.name + " volume " + a.volume.ToString("0.00")); break;
                case Unit u: parts.Add(Car(u)); break;
                case buildingHandler b: parts.Add("building at (" + b.spawnX + "," + b.spawnY + ") status " + b.homeStatus + (b.homeStatus > 1 ? " countdown " + b.debuffTimer : "")); break;
                case gameController g: parts.Add("district " + g.level + " stage " + g.stage + " happiness " + g.happiness.ToString("0") + "/" + g.happinessMax + " traffic " + g.traffic.ToString("0.0") + "/" + g.trafficMax + " time " + g.timeLapse + "s" + (g.powerUpClickedID > 0 ? " power-up " + g.powerUpClickedID + " selected" : "") + (g.paused ? " paused" : "") + (g.freezePU ? " frozen" : "")); break;
                case TrafficLightButton l: parts.Add("light " + l.currentLight + " at (" + l.x + "," + l.y + ")"); break;
                case droppedItem d: parts.Add("dropped " + d.type + " x" + d.ammount); break;
            }
        }
        // With no parts the line is the name alone; otherwise a colon follows the name and the
        // parts are joined by commas.
        return parts.Count == 0 ? "" : ": " + string.Join(", ", parts);
    }

    static string Car(Unit u)
    {
        // A breakdown takes precedence over speeding. For example, mogok 3 on an invisible car
        // gives "broken down (3 taps), invisible".
        string state = u.mogok > 0 ? "broken down (" + u.mogok + " taps)" : u.accelerate ? "speeding" : "driving";
        if (u.invisible) state += ", invisible";
        if (u.currentPath == null) state += ", no route";
        return "car " + u.colorCar + " at tile (" + u.tileX + "," + u.tileY + ") to (" + u.destX + "," + u.destY + ") " + state;
    }
}
