using System;
using Microsoft.Data.SqlClient;

namespace WebApplication1
{
    public class Connecthion
    {
        [ThreadStatic]
        static SqlConnection connection;
        /// <summary>
        /// Each thread gets its own connection instance on first use; each query opens it and then
        /// closes it again.
        /// </summary>
        public static SqlConnection SqlConnection => connection ??= new SqlConnection(Environment.GetEnvironmentVariable("ConnectionString") ?? "Data Source=db.example;Initial Catalog=AAAnobldemo;User ID=<user>;Password=<password>;Connect Timeout=30;Encrypt=False;Trust Server Certificate=False;Application Intent=ReadWrite;Multi Subnet Failover=False");

    }
}
