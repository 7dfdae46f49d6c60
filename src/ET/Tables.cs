/*
 * Loads read-only config tables from JSON and makes them reachable through one Tables object.
 * Tables asks its loader for one JSON node per table, and each Tb class walks that node's
 * children. Each child becomes one row object whose constructor checks and copies its fields.
 * Every row goes into a list that keeps source order and into a dictionary keyed by its id. Only
 * after all four tables exist does Tables run a second ResolveRef pass over every row, so that
 * pass can reach any table.
 */
namespace ET
{
public sealed class PuzzleConfig : Luban.BeanBase
{
    /// <summary>
    /// Reads each field only after checking its JSON type, so a field of the wrong type throws
    /// Luban.SerializationException and no partly filled row is returned.
    /// </summary>
    public PuzzleConfig(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["id"].IsNumber) { throw new Luban.SerializationException(); } id = (int)_buf["id"];
        if(!_buf["name"].IsString) { throw new Luban.SerializationException(); } name = (string)_buf["name"];
        if(!_buf["full_image"].IsString) { throw new Luban.SerializationException(); } full_image = (string)_buf["full_image"];
        if(!_buf["cut_silhouette"].IsString) { throw new Luban.SerializationException(); } cut_silhouette = (string)_buf["cut_silhouette"];
        if(!_buf["thumbnail"].IsString) { throw new Luban.SerializationException(); } thumbnail = (string)_buf["thumbnail"];
    }

    /// <summary>
    /// Static factory that the table classes call for each JSON child; it only forwards to the
    /// constructor.
    /// </summary>
    public static PuzzleConfig DeserializePuzzleConfig(SimpleJSON.JSONNode _buf)
    {
        return new ET.PuzzleConfig(_buf);
    }

    public readonly int id;
    public readonly string name;
    public readonly string full_image;
    public readonly string cut_silhouette;
    public readonly string thumbnail;
   
    /// <summary>
    /// Fixed type identifier returned by GetTypeId; both config classes return their own constant.
    /// </summary>
    public const int __ID__ = -1306596032;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty, because this row has no references to other tables; Tables still calls it through
    /// TbPuzzleConfig.ResolveRef.
    /// </summary>
    public void ResolveRef(Tables tables)
    {
        
    }

    /// <summary>
    /// Each field is followed by a comma, the last one too, so a row with id 1 and name a gives "{
    /// id:1,name:a,...,thumbnail:...,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "id:" + id + ","
        + "name:" + name + ","
        + "full_image:" + full_image + ","
        + "cut_silhouette:" + cut_silhouette + ","
        + "thumbnail:" + thumbnail + ","
        + "}";
    }
}
}

namespace ET
{
public sealed class ShopConfig : Luban.BeanBase
{
    /// <summary>
    /// Same check-then-read pattern as PuzzleConfig: every number field must be a JSON number and
    /// productId must be a JSON string, otherwise Luban.SerializationException is thrown.
    /// </summary>
    public ShopConfig(SimpleJSON.JSONNode _buf) 
    {
        if(!_buf["id"].IsNumber) { throw new Luban.SerializationException(); } id = (int)_buf["id"];
        if(!_buf["product_type"].IsNumber) { throw new Luban.SerializationException(); } product_type = (int)_buf["product_type"];
        if(!_buf["product_num"].IsNumber) { throw new Luban.SerializationException(); } product_num = (int)_buf["product_num"];
        if(!_buf["product_dice"].IsNumber) { throw new Luban.SerializationException(); } product_dice = (int)_buf["product_dice"];
        if(!_buf["price_type"].IsNumber) { throw new Luban.SerializationException(); } price_type = (int)_buf["price_type"];
        // price_num is the only float field, so fractional prices such as 0.99 are kept, while the
        // other numeric fields are read as int.
        if(!_buf["price_num"].IsNumber) { throw new Luban.SerializationException(); } price_num = (float)_buf["price_num"];
        if(!_buf["productId"].IsString) { throw new Luban.SerializationException(); } productId = (string)_buf["productId"];
    }

    public static ShopConfig DeserializeShopConfig(SimpleJSON.JSONNode _buf)
    {
        return new ET.ShopConfig(_buf);
    }

    public readonly int id;
    public readonly int product_type;
    public readonly int product_num;
    public readonly int product_dice;
    public readonly int price_type;
    public readonly float price_num;
    public readonly string productId;
   
    public const int __ID__ = 396203512;
    public override int GetTypeId() => __ID__;

    public void ResolveRef(Tables tables)
    {
        
    }

    public override string ToString()
    {
        return "{ "
        + "id:" + id + ","
        + "product_type:" + product_type + ","
        + "product_num:" + product_num + ","
        + "product_dice:" + product_dice + ","
        + "price_type:" + price_type + ","
        + "price_num:" + price_num + ","
        + "productId:" + productId + ","
        + "}";
    }
}
}

namespace ET
{
/// <summary>
/// Holds every GuideConfig row, both in source order and by id.
/// </summary>
public class TbGuideConfig
{
    private readonly System.Collections.Generic.Dictionary<int, GuideConfig> _dataMap;
    private readonly System.Collections.Generic.List<GuideConfig> _dataList;
    
    public TbGuideConfig(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, GuideConfig>();
        _dataList = new System.Collections.Generic.List<GuideConfig>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            // Each child must be a JSON object, or the whole table load fails.
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            GuideConfig _v;
            _v = ET.GuideConfig.DeserializeGuideConfig(_ele);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated id, so two rows with the same id stop the load;
            // the list has already taken the row by then.
            _dataMap.Add(_v.id, _v);
        }
    }

    /// <summary>
    /// Both properties return the table's own collections, so a caller that changes them changes
    /// what every later lookup sees.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, GuideConfig> DataMap => _dataMap;
    public System.Collections.Generic.List<GuideConfig> DataList => _dataList;

    /// <summary>
    /// GetOrDefault returns null for an unknown id, while Get and the indexer throw
    /// KeyNotFoundException; use GetOrDefault when the id may be missing.
    /// </summary>
    public GuideConfig GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GuideConfig Get(int key) => _dataMap[key];
    public GuideConfig this[int key] => _dataMap[key];

    /// <summary>
    /// Gives every row, in list order, the chance to link to other tables.
    /// </summary>
    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}

}

namespace ET
{
/// <summary>
/// Same list-plus-map layout as TbGuideConfig, holding MapNode rows keyed by id.
/// </summary>
public class TbMapNode
{
    private readonly System.Collections.Generic.Dictionary<int, MapNode> _dataMap;
    private readonly System.Collections.Generic.List<MapNode> _dataList;
    
    public TbMapNode(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, MapNode>();
        _dataList = new System.Collections.Generic.List<MapNode>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            MapNode _v;
            _v = ET.MapNode.DeserializeMapNode(_ele);
            _dataList.Add(_v);
            // A repeated id throws here and stops the load.
            _dataMap.Add(_v.id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, MapNode> DataMap => _dataMap;
    public System.Collections.Generic.List<MapNode> DataList => _dataList;

    public MapNode GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public MapNode Get(int key) => _dataMap[key];
    public MapNode this[int key] => _dataMap[key];

    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}

}

namespace ET
{
/// <summary>
/// Holds PuzzleConfig rows; a repeated id or a non-object child stops the load.
/// </summary>
public class TbPuzzleConfig
{
    private readonly System.Collections.Generic.Dictionary<int, PuzzleConfig> _dataMap;
    private readonly System.Collections.Generic.List<PuzzleConfig> _dataList;
    
    public TbPuzzleConfig(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, PuzzleConfig>();
        _dataList = new System.Collections.Generic.List<PuzzleConfig>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            PuzzleConfig _v;
            _v = ET.PuzzleConfig.DeserializePuzzleConfig(_ele);
            _dataList.Add(_v);
            _dataMap.Add(_v.id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, PuzzleConfig> DataMap => _dataMap;
    public System.Collections.Generic.List<PuzzleConfig> DataList => _dataList;

    public PuzzleConfig GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public PuzzleConfig Get(int key) => _dataMap[key];
    public PuzzleConfig this[int key] => _dataMap[key];

    /// <summary>
    /// Each PuzzleConfig.ResolveRef is empty, so this loop changes nothing.
    /// </summary>
    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}

}

namespace ET
{
/// <summary>
/// Holds ShopConfig rows in source order and keyed by id.
/// </summary>
public class TbShopConfig
{
    private readonly System.Collections.Generic.Dictionary<int, ShopConfig> _dataMap;
    private readonly System.Collections.Generic.List<ShopConfig> _dataList;
    
    public TbShopConfig(SimpleJSON.JSONNode _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, ShopConfig>();
        _dataList = new System.Collections.Generic.List<ShopConfig>();
        
        foreach(SimpleJSON.JSONNode _ele in _buf.Children)
        {
            if(!_ele.IsObject) { throw new Luban.SerializationException(); }
            ShopConfig _v;
            _v = ET.ShopConfig.DeserializeShopConfig(_ele);
            _dataList.Add(_v);
            _dataMap.Add(_v.id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, ShopConfig> DataMap => _dataMap;
    public System.Collections.Generic.List<ShopConfig> DataList => _dataList;

    public ShopConfig GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ShopConfig Get(int key) => _dataMap[key];
    public ShopConfig this[int key] => _dataMap[key];

    /// <summary>
    /// ShopConfig.ResolveRef is empty, so this loop changes nothing.
    /// </summary>
    public void ResolveRef(Tables tables)
    {
        foreach(var _v in _dataList)
        {
            _v.ResolveRef(tables);
        }
    }
}

}

namespace ET
{

/// <summary>
/// Root object holding one instance of each config table; its properties are get-only and set once
/// in the constructor.
/// </summary>
public class Tables
{
    public TbMapNode TbMapNode {get; }
    public TbPuzzleConfig TbPuzzleConfig {get; }
    public TbShopConfig TbShopConfig {get; }
    public TbGuideConfig TbGuideConfig {get; }
    
    /// <summary>
    /// The loader maps a lowercase table name to that table's JSON node; each name is asked for
    /// exactly once, in the order shown.
    /// </summary>
    public Tables(System.Func<string, SimpleJSON.JSONNode> loader)
    {
        TbMapNode = new ET.TbMapNode(loader("tbmapnode"));
        TbPuzzleConfig = new ET.TbPuzzleConfig(loader("tbpuzzleconfig"));
        TbShopConfig = new ET.TbShopConfig(loader("tbshopconfig"));
        TbGuideConfig = new ET.TbGuideConfig(loader("tbguideconfig"));
        // Runs only after all four tables are built, so no table is resolved before the others
        // exist.
        ResolveRef();
    }
    
    /// <summary>
    /// Passes this root to each table so a row can look up rows in other tables.
    /// </summary>
    private void ResolveRef()
    {
        TbMapNode.ResolveRef(this);
        TbPuzzleConfig.ResolveRef(this);
        TbShopConfig.ResolveRef(this);
        TbGuideConfig.ResolveRef(this);
    }
}

}
