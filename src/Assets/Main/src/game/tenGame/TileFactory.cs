/*
 * Hands out TileItem instances for a numeric tile type. A tile is reused from the Pool singleton
 * when the pool holds that type; otherwise the matching prefab is loaded from Resources and
 * instantiated. _getPrefabPath maps the type to a resource path, and _getNewTile chooses the
 * source, then sets the tile's alpha to 1 before returning it.
 */
using UnityEngine;

namespace Assets.Main.src.game.tenGame
{
    class TileFactory
    {
        public static string _getPrefabPath(int type)
        {
            switch (type)
            {
                case 1: return "Tiles/Tile1";
                case 2: return "Tiles/Tile2";
                case 3: return "Tiles/Tile3";
                case 4: return "Tiles/Tile4";
                case 5: return "Tiles/Tile5";
                case 6: return "Tiles/Tile6";
                case 7: return "Tiles/Tile7";
                case 8: return "Tiles/Tile8";
                case 9: return "Tiles/Tile9";
                case 10: return "Tiles/Tile10";
                case 11: return "Tiles/Tile11";
                case 12: return "Tiles/Tile12";
                case 13: return "Tiles/Tile13";
                case 14: return "Tiles/Tile14";
                case 15: return "Tiles/Tile15";
                default:
                    // Types outside 1 to 15, such as 0 or 16, fall back to the first tile's path.
                    return "Tiles/Tile1";
            }
        }

        /// <summary>
        /// returns new tile item, if its not enough in the pool,creates new item
        /// </summary>
        /// <param name="tileType"></param>
        /// <returns></returns> 
        public static TileItem _getNewTile(int tileType)
        {
            // find prefab path in the list of prefabs
            string prefabPath = _getPrefabPath(tileType);
            TileItem item = null;
            GameObject go = null;

                 // pokud v poolu jeste zbyly tiles
            if (Pool._instance && Pool._instance._hasType(tileType))
            {
                // Pool._instance is only assigned in Pool.Start, so until then every request
                // creates a new instance; _hasType also adds an empty list for a type it has not
                // seen.
                item = Pool._instance._pop(tileType);
            }
            else
            {
                // create
                var prefab = Resources.Load<GameObject>(prefabPath);
                if (prefab)
                {
                    go = MonoBehaviour.Instantiate(prefab);
                    item = go.GetComponent<TileItem>();
                    // Only newly created tiles get _init with their type; pooled tiles were filed
                    // under their own _tileType, so popping by type returns a tile already set to
                    // it.
                    item._init(tileType);
                }
                else
                {
                    Debug.Log("omfg resource can nto be laoded");
                }


            }
            // Pooled and new tiles alike leave here fully opaque, whatever alpha a pooled tile had
            // when it was pushed.
            item._alpha = 1f;
            return item;
        }// end of method _getNewTile

    }
}
