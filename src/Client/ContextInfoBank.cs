using System.Collections.Generic;
using SYSALIN.Client.Player.Interactions;

namespace Client
{
    /// <summary>
    /// Context infos the interface shows for things that have no asset of their own, such as the
    /// entries of the fabricator's choice list.
    /// </summary>
    public class ContextInfoBank
    {
        /// <summary>
        /// Context infos by number; a number not set gets an empty info, kept from then on.
        /// </summary>
        public class ContextInfoList
        {
            private readonly Dictionary<int, ContextInfoViewModel> infos = new Dictionary<int, ContextInfoViewModel>();

            public ContextInfoViewModel this[int index]
            {
                get
                {
                    if (!infos.TryGetValue(index, out var info))
                    {
                        info = new ContextInfoViewModel();
                        infos[index] = info;
                    }

                    return info;
                }
                set => infos[index] = value;
            }
        }

        public class Vars
        {
            public ContextInfoList ChoosePurchasableItem = new ContextInfoList();
        }

        private static ContextInfoBank instance;

        public static ContextInfoBank Instance => instance ??= new ContextInfoBank();

        public Vars vars = new Vars();
    }
}
