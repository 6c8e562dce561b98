/*
 * Hands out TileItemHex instances for a numeric hex tile type. A tile is reused from the PoolHex
 * singleton when that pool holds the type; otherwise the matching prefab is loaded from Resources
 * and instantiated. _getPrefabPath maps the type to a path under TilesHex, and _getNewTile chooses
 * the source, then sets alpha to 1 before returning the tile.
 */
using UnityEngine;

namespace Assets.Main.src.game.tenGame
{
    class TileFactoryHex
    {
        public static string _getPrefabPath(int type)
        {
            switch (type)
            {
                case 1: return "TilesHex/HexTile1";
                case 2: return "TilesHex/HexTile2";
                case 3: return "TilesHex/HexTile3";
                case 4: return "TilesHex/HexTile4";
                case 5: return "TilesHex/HexTile5";
                case 6: return "TilesHex/HexTile6";
                case 7: return "TilesHex/HexTile7";
                case 8: return "TilesHex/HexTile8";
                case 9: return "TilesHex/HexTile9";
                case 10: return "TilesHex/HexTile10";
                case 11: return "TilesHex/HexTile11";
                case 12: return "TilesHex/HexTile12";
                case 13: return "TilesHex/HexTile13";
                case 14: return "TilesHex/HexTile14";
                case 15: return "TilesHex/HexTile15";

                // The hex set goes on to type 30, twice the range of the square tile factory, and
                // each type keeps its own resource.
                case 16: return "TilesHex/HexTile16";
                case 17: return "TilesHex/HexTile17";
                case 18: return "TilesHex/HexTile18";
                case 19: return "TilesHex/HexTile19";
                case 20: return "TilesHex/HexTile20";
                case 21: return "TilesHex/HexTile21";
                case 22: return "TilesHex/HexTile22";
                case 23: return "TilesHex/HexTile23";
                case 24: return "TilesHex/HexTile24";
                case 25: return "TilesHex/HexTile25";
                case 26: return "TilesHex/HexTile26";
                case 27: return "TilesHex/HexTile27";
                case 28: return "TilesHex/HexTile28";
                case 29: return "TilesHex/HexTile29";
                case 30: return "TilesHex/HexTile30";
                default:
                    // Any type outside 1 to 30, such as 0 or 31, falls back to the first hex
                    // tile's path.
                    return "TilesHex/HexTile1";
            }
        }

        /// <summary>
        /// returns new tile item, if its not enough in the pool,creates new item
        /// </summary>
        /// <param name="tileType"></param>
        /// <returns></returns> 
        public static TileItemHex _getNewTile(int tileType)
        {
            // find prefab path in the list of prefabs
            string prefabPath = _getPrefabPath(tileType);
            TileItemHex item = null;
            GameObject go = null;

                 // pokud v poolu jeste zbyly tiles
            if (PoolHex._instance && PoolHex._instance._hasType(tileType))
            {
                // PoolHex._instance is assigned in PoolHex.Start, so until that runs every request
                // creates a new instance; _hasType adds an empty list for an unseen type.
                item = PoolHex._instance._pop(tileType);
            }
            else
            {
                // create
                var prefab = Resources.Load<GameObject>(prefabPath);
                if (prefab)
                {
                    go = MonoBehaviour.Instantiate(prefab);
                    item = go.GetComponent<TileItemHex>();
                    // Only freshly instantiated tiles are initialised with the type; a pooled tile
                    // was stored under its own _tileType, so it already matches the requested
                    // type.
                    item._init(tileType);
                }
                else
                {
                    Debug.Log("omfg resource can nto be laoded");
                }


            }
            // Both branches leave through here, so a tile reused from the pool is made fully
            // opaque again just like a new one.
            item._alpha = 1f;
            return item;
        }// end of method _getNewTile

    }
}
