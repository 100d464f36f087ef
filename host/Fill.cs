// The host's stand-in for what Unity's scene and prefab files hold beyond what the host builds by hand:
// every serialized object field of the game's MonoBehaviours that is still empty gets a blank child
// object named after the field, carrying what the field's type asks for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Fill
{
    /// <summary>Element counts of array and List fields, as the code indexes them ("Class.field"); others get 1.</summary>
    public static readonly Dictionary<string, int> Counts = new Dictionary<string, int>
    {
        { "HeXin.objs", HeXinMgr.hexin_count },                 // one object per core, SetHeXin(0..6)
        { "View_loginReward.days", 7 }, { "View_loginReward.tag_get", 7 },
        { "View_getWuQi.stars", 3 }, { "WuQiCellView.stars", 3 },   // 1 to 3 properties
        { "View_main.text_property_lv", 3 }, { "View_main.text_property_count", 3 },
        { "View_main.bt_property_up", 3 }, { "View_main.bg_tiao_wuqi", 3 },
        { "View_buffTimer.buffBar", Enum.GetValues(typeof(PropType)).Length },  // indexed by PropType
        { "View_buffTimer.pos", 6 },                             // a slot per prop type a level drops (LevelManager.propTypePool)
        { "View_lottery.counts", 4 },                            // the four wheel rewards
        { "View_teach.teachs", 6 },                              // pages 0, 4 and 5 are used
        { "View_teach_bt.teach_bts", 7 },                        // steps 0..6
        { "ScorePromptMgr.scoreP_cache", 5 },
    };

    /// <summary>Fields left empty: the code sets them at run time or checks them for null.</summary>
    public static readonly HashSet<string> Skip = new HashSet<string>
    {
        "Weapon.followtarget", "GoldPool.gold_pos",
    };

    /// <summary>
    /// What a blank needs beyond its component, keyed by "Class.field" or by the component's type name
    /// (e.g. Text_count children under Button_upgrade); the host's scene builder fills it in.
    /// </summary>
    public static readonly Dictionary<string, Action<GameObject>> Shapes = new Dictionary<string, Action<GameObject>>();

    /// <summary>Fields ("Class.field") whose blanks start inactive; all other blanks start active.</summary>
    public static readonly HashSet<string> Hidden = new HashSet<string>();

    static readonly Assembly Game = typeof(God).Assembly;

    /// <summary>Fills every empty serialized field of the game's MonoBehaviours under root (inactive ones too).</summary>
    public static void Blanks(GameObject root)
    {
        Queue<MonoBehaviour> todo = new Queue<MonoBehaviour>(root.GetComponentsInChildren<MonoBehaviour>(true));
        while (todo.Count > 0)
        {
            MonoBehaviour owner = todo.Dequeue();
            if (owner == null || owner.GetType().Assembly != Game) continue;
            foreach (FieldInfo f in Fields(owner.GetType()))
                foreach (GameObject made in Field(owner, f, owner.transform))
                    foreach (MonoBehaviour mb in made.GetComponentsInChildren<MonoBehaviour>(true)) todo.Enqueue(mb);
        }
    }

    /// <summary>Fills one named field of owner under the given parent (to group blanks in a panel); returns what it made.</summary>
    public static List<GameObject> Field(MonoBehaviour owner, string field, Transform parent)
    {
        return Field(owner, owner.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance), parent);
    }

    static List<GameObject> Field(MonoBehaviour owner, FieldInfo f, Transform parent)
    {
        List<GameObject> made = new List<GameObject>();
        string key = f.DeclaringType.Name + "." + f.Name;
        if (Skip.Contains(key)) return made;
        Type t = f.FieldType;
        object value = f.GetValue(owner);
        if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
        {
            Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            if (!Blankable(e) || (value != null && ((ICollection)value).Count > 0)) return made;
            int n;
            if (!Counts.TryGetValue(key, out n)) n = 1;
            IList list = t.IsArray ? (IList)Array.CreateInstance(e, n) : (IList)Activator.CreateInstance(t);
            for (int i = 0; i < n; i++)
            {
                GameObject go = Blank(f.Name + i, e, parent, key, made);
                object item = Value(go, e);
                if (t.IsArray) list[i] = item; else list.Add(item);
            }
            f.SetValue(owner, list);
        }
        else if (Blankable(t) && (value == null || (UnityEngine.Object)value == null))
        {
            f.SetValue(owner, Value(Blank(f.Name, t, parent, key, made), t));
        }
        return made;
    }

    /// <summary>Public or [SerializeField] instance fields, not readonly, declared by the game's classes.</summary>
    static IEnumerable<FieldInfo> Fields(Type type)
    {
        for (Type t = type; t != null && t.Assembly == Game; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                    yield return f;
    }

    static bool Blankable(Type t)
    {
        return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
            && t != typeof(MonoBehaviour) && t != typeof(EnhancedUI.EnhancedScroller.EnhancedScrollerCellView));
    }

    /// <summary>A child of parent named name carrying type t (a RectTransform first when it is UI).</summary>
    static GameObject Blank(string name, Type t, Transform parent, string key, List<GameObject> made)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (parent is RectTransform || typeof(Graphic).IsAssignableFrom(t) || typeof(Selectable).IsAssignableFrom(t))
            go.AddComponent<RectTransform>();
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        if (t != typeof(GameObject)) go.AddComponent(t);
        Action<GameObject> shape;
        if (Shapes.TryGetValue(key, out shape) || Shapes.TryGetValue(t.Name, out shape)) shape(go);
        if (!Hidden.Contains(key)) go.SetActive(true);
        made.Add(go);
        return go;
    }

    static object Value(GameObject go, Type t)
    {
        return t == typeof(GameObject) ? (object)go : go.GetComponent(t);
    }
}
