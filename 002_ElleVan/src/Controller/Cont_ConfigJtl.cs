namespace ElleVan.Controller
{
    using System.Windows.Forms;

    using Framework;
    using Framework.Param;
    using ElleVan;
    using ElleVan.Model;
    using ElleVan.View;

    /// <summary> JTL設定を行うコントローラ </summary>
    class Cont_ConfigJtl : ContBase
    {
        /// <summary>
        /// JTL設定を行うコントローラ
        /// </summary>
        /// <param name="key">モデルクラスの参照キー</param>
        public Cont_ConfigJtl(string key)
          : base(key, new Model_ConfigJtl(key))
        {
        }
    }
}
