using System.Collections.Generic;

/// <summary>
/// Ŭ  ϳҿ ٴ   ߰ ־ Ʈ°  뵵.
/// trigger, action, param Ʈ ٵ Ʈ.* Ŭ Ȯ  Ÿ  .
/// 忡  Ʈ µ Ÿ   .
/// </summary>

public class Typelist
{
    public List<System.Type> types;
    public string[] names;

    public Typelist(System.Type baseType, string deleteInName)
    {
        // Ÿ ˻ غ.
        types = UtilFunc.GetDerivedTypes(baseType);
        // With no derived types, names and DefaultType stay null, and GetType(string) would then
        // throw on names.Length.
        if (types == null || types.Count <= 0) return;

        DefaultType = types[0];

        // Ÿ ̸ 򰡰 ̸ غ.
        names = new string[types.Count];
        for (int i = 0; i < types.Count; ++i)
        {
            // Type.ToString gives the namespace-qualified name, so names keep any namespace
            // prefix.
            names[i] = types[i].ToString();

            // Ÿ  ̶  ̸ ѾƳ  trigger_type_move ó  Ÿ Ʈ ,
            // ̸  "Ʈ_Ÿ_" κ   move, markandswitch ó  밡ϰ
            if (deleteInName != null && deleteInName != string.Empty)
                names[i] = names[i].Replace(deleteInName, string.Empty);
        }
    }

    public System.Type DefaultType { get; set; }

    public System.Type GetType(int index)
    {
        // An out-of-range index returns null rather than throwing.
        if (index < 0 || index >= types.Count) return null;

        return types[index];
    }

    public System.Type GetType(string foundName)
    {
        // ˻.
        for (int i = 0; i < names.Length; ++i)
            if (names[i] == foundName) return types[i];

        return null;
    }

    public int GetIndex(System.Type type)
    {
        // ˻.
        for (int i = 0; i < types.Count; ++i)
            if (type == types[i]) return i;

        return -1;
    }

    public string GetName(System.Type type)
    {
        // ˻.
        for (int i = 0; i < types.Count; ++i)
            if (type == types[i]) return names[i];

        return null;
    }

    public bool IsEmpty()
    {
        return types == null || !(types.Count > 0);
    }
}
