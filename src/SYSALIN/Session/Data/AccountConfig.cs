using System;

namespace SYSALIN.Session.Data
{
    /// <summary>
    /// The signed-in account's settings; UUID identifies the account and is made once per run.
    /// </summary>
    public class AccountConfig
    {
        private static AccountConfig instance;

        public static AccountConfig INSTANCE => instance ?? (instance = new AccountConfig());

        public string UUID { get; set; } = Guid.NewGuid().ToString();
    }
}
