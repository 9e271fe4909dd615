/*
 * Reads lookup lists from SQL Server through the per-thread connection in Connecthion. Each static
 * getter opens that connection, collects the first column of every row into a list of strings and
 * closes it before returning. The controller also declares a POST-only action.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc;
namespace WebApplication1
{
    public class GetListInfo : Controller
    {
        public static List<string>GetRegion()
        {
            // Open throws if this thread's connection is already open, so these getters must not
            // be called while another query on the same thread is still reading.
            Connecthion.SqlConnection.Open();
            var cm = new SqlCommand("select NameRegion from Region",Connecthion.SqlConnection);
            List<string> list = new List<string>();
            // CommandBehavior.CloseConnection closes the connection when the reader is closed or
            // disposed. GetString(0) throws if a row holds NULL or a non-string value.
            using var reader=cm.ExecuteReader(CommandBehavior.CloseConnection);
            while(reader.Read())
            {
                list.Add(reader.GetString(0));
            }
            Connecthion.SqlConnection.Close();
            reader.Close();
            return list;
        }
        public static List<string> GetReciplentMessage()
        {
            Connecthion.SqlConnection.Open();
            var cm = new SqlCommand("select RecipientMessage from RecipientMessage", Connecthion.SqlConnection);
            List<string> list = new List<string>();
            using var reader = cm.ExecuteReader(CommandBehavior.CloseConnection);
            while (reader.Read())
            {
                list.Add(reader.GetString(0));
            }
            Connecthion.SqlConnection.Close();
            reader.Close();
            return list;
        }
        [HttpPost] //пост потому что в мессаге акционное свойтво, а дефолтное -гет
        public void MyAction(string action)
        {
            Console.WriteLine("Негры");
        }

    }
}
