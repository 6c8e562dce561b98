using UnityEngine;

namespace Assets.Main.src.game.tenGame {
    /// <summary>
    /// A tile that the pools keep by type; TileFactory sets its type when it makes one.
    /// </summary>
    public class TileItem : MonoBehaviour {
        public int _tileType;
        float m_alpha = 1f;

        public void _init(int type) {
            _tileType = type;
        }

        /// <summary>
        /// The setter writes the alpha into the tile's SpriteRenderer colour.
        /// </summary>
        public float _alpha {
            get {
                return m_alpha;
            }
            set {
                m_alpha = value;
                Color color = GetComponentInChildren<SpriteRenderer>().color;
                color.a = value;
                GetComponentInChildren<SpriteRenderer>().color = color;
            }
        }
    }
}
