using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the part of Unity's scene loader: makes the objects the game's scripts are placed on.
/// Everything else comes from the scene stand-in as the scripts ask for it.
/// </summary>
public static class Scene
{
    public static GameObject Build(string dataDir, string timeUrl)
    {
        Engine.Reset();
        Directory.CreateDirectory(dataDir);
        Application.persistentDataPath = dataDir;

        GameObject root = new GameObject("Game");
        root.AddComponent<Game>();
        root.AddComponent<AdsManager>();
        root.AddComponent<TestFPS>();

        GameObject othergame = new GameObject("othergame");
        othergame.transform.SetParent(root.transform);
        othergame.AddComponent<OtherGame>();

        if (timeUrl != null)
        {
            // The serialized setting, as the scene file would set it.
            NetWorkTime networktime = Child(root, "networktime").GetComponent<NetWorkTime>();
            typeof(NetWorkTime).GetField("timeUrls", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(networktime, new[] { timeUrl });
        }

        // The settings' code tool (hidden until asked for) and the box's number picker, as the scene nests them.
        Nest(root, "setUI/cdkNode", "cdkInputfield", "cdkText").SetActive(false);
        Nest(root, "popBox/numNode", "numText", "numslider");

        // GoodsManagerUI.Init counts the category toggles it finds, so they are in the scene first.
        Transform classes = Child(root, "goodsmanagerUI/classesRootNode").transform;
        for (int i = 0; i < 5; i++)
        {
            classes.Find("t" + i);
        }
        return root;
    }

    /// <summary>Moves the siblings NAMES of the object at PATH inside it; returns that object.</summary>
    static GameObject Nest(GameObject root, string path, params string[] names)
    {
        GameObject node = Child(root, path);
        foreach (string name in names)
        {
            node.transform.parent.Find(name).SetParent(node.transform, false);
        }
        return node;
    }

    /// <summary>
    /// The object at PATH: names from the root's children joined by '/', "#N" for child N.
    /// Null when there is none; nothing is made.
    /// </summary>
    public static GameObject Child(GameObject root, string path)
    {
        Transform node = root.transform;
        foreach (string part in path.Split('/', System.StringSplitOptions.RemoveEmptyEntries))
        {
            Transform next = null;
            if (part.StartsWith("#") && int.TryParse(part.Substring(1), out int index))
            {
                next = index < node.childCount ? node.GetChild(index) : null;
            }
            else
            {
                for (int i = 0; i < node.childCount && next == null; i++)
                {
                    if (node.GetChild(i).gameObject.name == part)
                    {
                        next = node.GetChild(i);
                    }
                }
            }
            if (next == null)
            {
                return null;
            }
            node = next;
        }
        return node.gameObject;
    }
}
