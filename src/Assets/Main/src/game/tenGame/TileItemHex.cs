namespace Assets.Main.src.game.tenGame {
    /// <summary>
    /// A hexagonal tile, kept by PoolHex and made by TileFactoryHex.
    /// </summary>
    public class TileItemHex : TileItem {
    }
}
