using UnityEngine;
using System.Collections.Generic;
namespace Assets.Main.src.game.tenGame {
    /// <summary>
    /// Keeps reusable TileItemHex objects in one list per tile type. Start deactivates this object,
    /// so tiles parented under it are hidden.
    /// </summary>
    public class PoolHex : MonoBehaviour{
        // bude mit pro kazdy Type tile, pool tilu
        public Dictionary<int,List<TileItemHex>> m_poolDict;

        /// <summary>
        /// Set only in Start. Until then it is null, and TileFactoryHex instantiates tiles instead
        /// of pooling them.
        /// </summary>
        public static PoolHex _instance;

        // Use this for initialization
        void Start () {
            _instance = this;
            m_poolDict = new Dictionary<int, List<TileItemHex>>();
            gameObject.SetActive(false);

        }
	
	    // Update is called once per frame
	    void Update () 
        {	
	
        }

        /// <summary>
        /// Returns whether pool has a tile of the given type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool _hasType(int type)
        {
            // Even this check adds an empty list for a type not seen before.
            if (!m_poolDict.ContainsKey(type))
            {
                m_poolDict.Add(type, new List<TileItemHex>());
            }
            var typeList = m_poolDict[type];
            if (typeList.Count == 0)
                return false;
            return true;
        }
        /// <summary>
        /// Uklada Tile do Poolu.
        /// </summary>
        /// <param name="tile"></param>
        public void _push(TileItemHex tile)
        {
            // if pool doesn't contain type, create type
            if (!m_poolDict.ContainsKey(tile._tileType))
            {
                m_poolDict.Add(tile._tileType, new List<TileItemHex>());
            }
            // get pool for the specific type
            var typeList = m_poolDict[tile._tileType];
            typeList.Add(tile);
            // Parenting under the inactive pool hides the tile; it is then placed at the world
            // origin.
            tile.gameObject.transform.SetParent(this.transform);
            tile.gameObject.transform.position = new Vector3();
        }

        /// <summary>
        /// Returns the oldest pushed tile first. Check _hasType first: an empty list logs an error
        /// and then throws on typeList[0].
        /// </summary>
        public TileItemHex _pop(int type)
        {
            // if pool doesn't contain type, create type
            if (!m_poolDict.ContainsKey(type))
            {
                m_poolDict.Add(type, new List<TileItemHex>());
            }

            // get pool for the specific type
            var typeList = m_poolDict[type];
            if (typeList.Count == 0)
            {
                Debug.LogError("Pool got no objects of type:" + type);
            }
            var tile = typeList[0];
            typeList.RemoveAt(0);
            return tile;
        }
    }
}
