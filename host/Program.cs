// The start: plays the host's part. Loads the scene, runs frames on virtual time and reads commands:
//   <target> <Method> [args]   call a public method; target is a GameManager field (mainUIPanel)
//                              or Type#n, the n-th active component of that type (PreCaiPinItem#0)
//   set <target>.<field> <value> set a field, e.g. set cunDangPanel.cunDangNameInputField.text 老王火锅
//                              or set caiPinPanel.saiXuanDropdown.value 2 (then caiPinPanel OnSaiXuanClick)
//   wait <seconds>             advance virtual time
//   show                       print the active texts
//   quit
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class HostProgram
{
    static GameManager gameManager;

    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        gameManager = Scene.Load();
        Engine.Frame();
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == string.Empty || line.StartsWith("#")) continue;
            if (line == "quit") break;
            Console.WriteLine("> " + line);
            try
            {
                Run(line);
                Engine.Frame();
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
        PlayerPrefs.Save();
    }

    static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "show") { Show(); return; }
        if (words[0] == "wait") { Engine.Run(float.Parse(words[1])); return; }
        if (words[0] == "set")
        {
            var path = words[1].Split('.');
            object target = Find(path[0]);
            for (int i = 1; i < path.Length - 1; i++) target = target.GetType().GetField(path[i]).GetValue(target);
            var field = target.GetType().GetField(path[^1]);
            field.SetValue(target, Convert.ChangeType(string.Join(" ", words.Skip(2)), field.FieldType));
            return;
        }
        object component = Find(words[0]);
        var args = words.Skip(2).ToArray();
        var method = component.GetType().GetMethods().First(m => m.Name == words[1] && m.GetParameters().Length == args.Length);
        method.Invoke(component, method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray());
    }

    static object Find(string name)
    {
        var parts = name.Split('#');
        if (parts.Length == 1) return typeof(GameManager).GetField(name).GetValue(gameManager);
        return Active().SelectMany(g => g.GetComponents()).Where(c => c.GetType().Name == parts[0]).ElementAt(int.Parse(parts[1]));
    }

    /// <summary>The scene's active GameObjects, each once.</summary>
    public static System.Collections.Generic.IEnumerable<GameObject> Active() =>
        Engine.Roots.SelectMany(Engine.Tree).Distinct().Where(g => g.activeInHierarchy);

    /// <summary>Prints each active, non-empty text with its object path, the open panels and the tutorial step.</summary>
    static void Show()
    {
        foreach (var go in Active())
        {
            var text = go.GetComponent<UnityEngine.UI.Text>();
            if (text != null && text.text != string.Empty)
            {
                Console.WriteLine(Path(go.transform) + ": " + text.text.Replace("\r\n", " / "));
            }
        }
        Console.WriteLine("open: " + string.Join(", ", Active().SelectMany(g => g.GetComponents()).OfType<MonoBehaviour>().Select(p => p.GetType().Name).Where(n => n.EndsWith("Panel") && n != "ZhiDaoPanel")));
        if (gameManager.zhiDaoPanel.zhiDaoItemList.Any(item => item.gameObject.activeInHierarchy))
        {
            Console.WriteLine("tutorial: " + GameDatas.currentZhiDao);
        }
    }

    static string Path(Transform t) => t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
}
