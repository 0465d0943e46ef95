 /*
  * Holds a system's tables and shard groups and, when Compile runs, writes three text outputs: a
  * SQL schema file, a .kira interface file and a PHP driver library. Compile opens one writer per
  * output inside a shared Model_Environment. For each table that passes TableGood it calls CREATE,
  * DEFINE, GET and PUT in that order, and each of these appends to those writers. A table that
  * fails TableGood is reported on standard error and gets no output beyond a blank interface line.
  * The writers stay open until the end of Compile, so the per-table methods must only be called
  * while it runs.
  */
 using System;
using System.Collections.Generic;
using System.IO;

namespace MassSHARD.Model
{
    public class Model_System
    {
        /// <summary>
        /// Compiled in list order, so each output file lists the tables in this order.
        /// </summary>
        public List<massTable> Tables;
        /// <summary>
        /// Searched by TableGood to decide whether a table is sharded, and by CompileTable_PUT to
        /// emit one connect call for each group membership of a table.
        /// </summary>
        public List<Model_ShardGroup> Groups;
        /// <summary>
        /// Lowercased by Compile and then used both as the generated namespace prefix and as the
        /// base name of the three output files.
        /// </summary>
        public string Name;
        public Model_System()
        {
            Name = "default";
            Tables = new List<massTable>();
            Groups = new List<Model_ShardGroup>();
        }
        // Verify that the table is sane, returns false on bad table
        public bool TableGood(massTable t)
        {
            bool foundKey = false, foundAI = false, foundShard = false;
            // have required fields for sharding
            foreach (massField f in t.Fields)
            {
                if (f.Properties.Primary) foundKey = true;
                if (f.Properties.Auto) foundAI = true;
            }
            // have a field in a shard group
            foreach (Model_ShardGroup g in Groups)
            {
                foreach (Model_ShardTable st in g.Members)
                {
                    // Membership is an exact, case-sensitive string match between a shard member's
                    // table name and the table's Name.
                    if (st.Table.Equals(t.Name)) foundShard = true;
                }
            }
            // can check in theory
            bool bad = false;
            // Both checks run before returning, so a table lacking both a key and a shard group
            // gets both messages.
            if (!foundKey)
            {
                Console.Error.WriteLine("table:" + t.Name + " has no primary key");
                bad = true;
            }
            if (!foundShard)
            {
                Console.Error.WriteLine("table:" + t.Name + " is not sharded");
                bad = true;
            }
            // all good if we didnt find errors
            return !bad;
        }
        // Compile Table Driver for Creation, Compares to previously defined Table
        public void CompileTable_CREATE(massTable t, String oldVersion, massTable old, Model_Environment Gamma)
        {
            // n counts the columns written and is not reset before the index clauses. Every index
            // clause therefore gets a leading comma once any column exists. Example: id (Primary)
            // and body (Search) give (`id` … NOT NULL,`body` … NOT NULL,PRIMARY KEY
            // (`id`),FULLTEXT (`body`)).
            int n = 0;
            // Start a Table
            Gamma.sUpgrade.WriteLine("CREATE TABLE " + t.Name);
            Gamma.sUpgrade.Write("(");
            // Add the Fields to it
            n = 0;
            foreach (massField f in t.Fields)
            {
                if (n > 0) Gamma.sUpgrade.Write(",");
                // Every column is declared NOT NULL, with its SQL type text taken from the field's
                // Typing.
                Gamma.sUpgrade.Write("`" + f.Name + "` " + f.Typing.sqlType() + " NOT NULL");
                n++;
            }
            // Add the Search Indexes
            foreach (massField f in t.Fields)
            {
                // Each field gets at most one index clause. Search wins over Primary, and Primary
                // wins over Indexed, so a field that is both Search and Primary gets only
                // FULLTEXT.
                if (f.Properties.Search == true)
                {
                    if (n > 0) Gamma.sUpgrade.Write(",");
                    Gamma.sUpgrade.Write("FULLTEXT (`" + f.Name + "`)");
                }
                else
                {
                    if (f.Properties.Primary == true)
                    {
                        if (n > 0) Gamma.sUpgrade.Write(",");
                        Gamma.sUpgrade.Write("PRIMARY KEY (`" + f.Name + "`)");
                    }
                    else
                    {
                        if (f.Properties.Indexed == true)
                        {
                            if (n > 0) Gamma.sUpgrade.Write(",");
                            Gamma.sUpgrade.Write("INDEX (`" + f.Name + "`)");
                        }
                    }
                }
                n++;
            }
            // Done the Table
            Gamma.sUpgrade.WriteLine(")");
            Gamma.sUpgrade.WriteLine("ENGINE = MYISAM;");
        }
        // Compile Table Driver for API
        public void CompileTable_DEFINE(massTable t, Model_Environment Gamma)
        {
            // Add the Interface Prototype
            Gamma.sInterface.WriteLine("link contract "+t.Name+"Row");
            Gamma.sInterface.WriteLine("{");
            // The interface contract gets one member per field, typed by kiraType, in field order.
            foreach(massField f in t.Fields)
            {
                Gamma.sInterface.WriteLine("\t" + f.Typing.kiraType() + " " + f.Name + ";");
            }
            Gamma.sInterface.WriteLine("}");

            // Add the Driver Prototype
            Gamma.sDriver.WriteLine("class CONTRACT_" + t.Name + "Row");
            Gamma.sDriver.WriteLine("{");
            foreach (massField f in t.Fields)
            {
                Gamma.sDriver.WriteLine("\tpublic $" + f.Name + ";");
            }
            // Add the Serializer
            Gamma.sDriver.WriteLine("\tfunction __construct($s)");
            Gamma.sDriver.WriteLine("\t{");
            // The generated constructor splits its input on ';' into name=value pairs. This
            // matches the $obj string that the PUT function builds and hands to beginPUT, and it
            // reads the string that $db->get returns in the GET function.
            Gamma.sDriver.WriteLine("\t\t$a0 = explode(';',$s);");
            Gamma.sDriver.WriteLine("\t\t$a = array();");
            Gamma.sDriver.WriteLine("\t\t$n = count($a0);");
            Gamma.sDriver.WriteLine("\t\tfor($i = 0; $i < $n; $i++)");
            Gamma.sDriver.WriteLine("\t\t{");
            Gamma.sDriver.WriteLine("\t\t\t$x = explode('=',$a0[$i]);");
            Gamma.sDriver.WriteLine("\t\t\t$a[$x[0]]=$x[1];");
            Gamma.sDriver.WriteLine("\t\t}");
            foreach (massField f in t.Fields)
            {
                // Each property is read by its field name, so the order of pairs in the string
                // does not matter.
                Gamma.sDriver.WriteLine("\t\t$this->" + f.Name + " = $a['"+f.Name+"'];");
            }
            Gamma.sDriver.WriteLine("\t}");
            Gamma.sDriver.WriteLine("}");
        }
        // Compile Table Driver for Put
        public void CompileTable_PUT(massTable t, Model_Environment Gamma)
        {
            string indent;
            int n;
            // Add the Driver function
            Gamma.sDriver.WriteLine("function " + Gamma.Namespace + "_NS_"+t.Name+"RowPut($o)");
            Gamma.sDriver.WriteLine("{");
            // our variables
            Gamma.sDriver.WriteLine("\t$db = SYSTEM_KIRA_databaseGet();");
            // Normal fields values
            n = 0;
            // The statement is left open after VALUES ( so the generated code can append each
            // value. The closing ); is appended after the field loop.
            Gamma.sDriver.Write("\t$sql = 'REPLACE INTO `" + t.Name + "` (");
            foreach (massField f in t.Fields)
            {
                if (n > 0) Gamma.sDriver.Write(",");
                Gamma.sDriver.Write("`" + f.Name + "`");
                n++;
            }
            Gamma.sDriver.WriteLine(") VALUES (';");
            // Start OBJ Serializer
            Gamma.sDriver.WriteLine("\t$obj = '';");
            Gamma.sDriver.WriteLine("\t$objKey = '';");
            n = 0;
            // n only controls commas. The first field's value and pair get no leading separator,
            // and every later one gets ',' in the SQL or ';' in $obj.
            foreach (massField f in t.Fields)
            {
                indent = "\t";
                // For an Auto field the object value '*' means "generate one", so an if/else is
                // emitted. The if branch fetches a guid and appends it. The else branch holds the
                // normal append, indented by two tabs. Example, Auto primary id first: if
                // ($o->id=='*') { guid; $objKey=SECURE(...); $sql .= $objKey; } else {
                // $objKey=$o->id; $sql .= SECURE($o->id); }.
                if (f.Properties.Auto)
                {
                    Gamma.sDriver.WriteLine("\tif($o->" + f.Name + "=='*')");
                    Gamma.sDriver.WriteLine("\t{");
                    // The guid is stored back in the object, so $obj and the shard routes see it too.
                    Gamma.sDriver.WriteLine("\t\t$o->" + f.Name + " = $db->guid('" + t.Name + "');");
                    if (f.Properties.Primary)
                    {
                        Gamma.sDriver.WriteLine("\t\t$objKey = SECURE($o->" + f.Name + ");");
                        if (n > 0)
                        {
                            Gamma.sDriver.WriteLine("\t\t$sql .= ','.$objKey;");
                        }
                        else
                        {
                            Gamma.sDriver.WriteLine("\t\t$sql .= $objKey;");
                        }
                    }
                    else
                    {
                        Gamma.sDriver.WriteLine("\t\t$temp = SECURE($o->" + f.Name + ");");
                        if (n > 0)
                        {
                            Gamma.sDriver.WriteLine("\t\t$sql .= ','.$temp;");
                        }
                        else
                        {
                            Gamma.sDriver.WriteLine("\t\t$sql .= $temp;");
                        }
                    }
                    Gamma.sDriver.WriteLine("\t}");
                    Gamma.sDriver.WriteLine("\telse");
                    Gamma.sDriver.WriteLine("\t{");
                    indent = "\t\t";
                }
                if (f.Properties.Primary)
                {
                    // A primary key given by the object is taken unchanged as $objKey. For an Auto
                    // one this lands inside the else block emitted above.
                    Gamma.sDriver.WriteLine("\t\t$objKey = $o->" + f.Name + ";");
                }
                // Picks the escaping wrapper named in the generated code: SECURER for Type_Real,
                // and SECUREN for Type_Boolean and for Type_Integer under 32 bits. Everything
                // else, including 32-bit and wider integers, uses SECURE.
                string style = "SECURE";
                if (f.Typing is Type_Real) style = "SECURER";
                if (f.Typing is Type_Boolean) style = "SECUREN";
                if (f.Typing is Type_Integer)
                {
                    if ((f.Typing as Type_Integer).Bits < 32) style = "SECUREN";
                }
                if (n > 0)
                {
                    Gamma.sDriver.WriteLine(indent+"$sql .= ','."+style+"($o->" + f.Name + ");");
                }
                else
                {
                    Gamma.sDriver.WriteLine(indent + "$sql .= " + style + "($o->" + f.Name + ");");
                }
                // Closes the else block opened for Auto fields, so the $obj line below runs in
                // both branches.
                if (f.Properties.Auto)
                {
                    Gamma.sDriver.WriteLine("\t}");
                }
                // $obj collects name=value pairs for every field, separated by ';' as the contract's
                // constructor reads them, using the object value passed through fa1, independent
                // of the SQL escaping above.
                if (n > 0)
                {
                    Gamma.sDriver.WriteLine("\t$obj .= ';" + f.Name + "='.fa1($o->" + f.Name + ");");
                }
                else
                {
                    Gamma.sDriver.WriteLine("\t$obj .= '" + f.Name + "='.fa1($o->" + f.Name + ");");
                }
                n++;
            }
            // Closes the VALUES list and ends the SQL statement string.
            Gamma.sDriver.WriteLine("\t$sql .= ');';");
            // End OBJ Serializer
            Gamma.sDriver.WriteLine("\t$db->beginPUT('"+t.Name+"',$objKey,$obj,$sql);");
            // Start the Shard Route Operations
            foreach (Model_ShardGroup g in Groups)
            {
                foreach(Model_ShardTable st in g.Members)
                {
                    if (st.Table.Equals(t.Name))
                    {
                        Gamma.sDriver.WriteLine("\t$db->connect('"+g.Name+"',$o->"+st.Field+");");
                    }
                }
            }
            // End the Shard Route Operations
            Gamma.sDriver.WriteLine("\t$db->endPUT();");
            Gamma.sDriver.WriteLine("}");
            // Add the Proxy Function Pointer Class
            Gamma.sDriver.WriteLine("class funptr_" + Gamma.Namespace + "_NS_" + t.Name + "RowPut");
            Gamma.sDriver.WriteLine("{");
            Gamma.sDriver.WriteLine("\tpublic function Ev($o)");                
            Gamma.sDriver.WriteLine("\t{");                                        
            Gamma.sDriver.WriteLine("\t\t" + Gamma.Namespace + "_NS_" + t.Name + "RowPut($o);");
            Gamma.sDriver.WriteLine("\t}");
            Gamma.sDriver.WriteLine("}");
            // Add the Interface Prototype
            Gamma.sInterface.WriteLine("void " + t.Name + "RowPut(" + t.Name + "Row o);");
         }
        // Compile Table Driver for Get
        public void CompileTable_GET(massTable t, Model_Environment Gamma)
        {
            // Add the Interface Prototype
            Gamma.sInterface.WriteLine(t.Name + "Row " + t.Name + "RowGet(string objKey);");
            // Add the Driver Function
            Gamma.sDriver.WriteLine("function " + Gamma.Namespace + "_NS_" + t.Name + "RowGet($objKey)");
            Gamma.sDriver.WriteLine("{");
            Gamma.sDriver.WriteLine("\t$db = SYSTEM_KIRA_databaseGet();");
            Gamma.sDriver.WriteLine("\treturn new CONTRACT_" + t.Name + "Row($db->get('" + t.Name + "',$objKey));");
            Gamma.sDriver.WriteLine("}");
            // Add the Proxy Function Pointer Class
            Gamma.sDriver.WriteLine("class funptr_" + Gamma.Namespace + "_NS_" + t.Name + "RowGet");
            Gamma.sDriver.WriteLine("{");
            Gamma.sDriver.WriteLine("\tpublic function Ev($o)");
            Gamma.sDriver.WriteLine("\t{");
            Gamma.sDriver.WriteLine("\t\treturn " + Gamma.Namespace + "_NS_" + t.Name + "RowGet($o);");
            Gamma.sDriver.WriteLine("\t}");
            Gamma.sDriver.WriteLine("}");
        }
        // Main Function, Time to Compile!
        public void Compile()
        {
            // Files are created in the current working directory as name.kira, name.library.php
            // and name.sql. StreamWriter replaces any existing file with that name.
            Name = Name.ToLower();
            Console.WriteLine("Compiling:" + Name);
            // Create the Global Environment
            Model_Environment Gamma = new Model_Environment();
            Gamma.Namespace = Name.ToLower();
            Gamma.sInterface = new StreamWriter(Name+".kira");
            Gamma.sDriver = new StreamWriter(Name+".library.php");
            Gamma.sUpgrade = new StreamWriter(Name+".sql");
            Gamma.Version = "1";
            Gamma.sDriver.WriteLine("<?php");
            Gamma.sDriver.WriteLine("/** -=[" + Gamma.Namespace + "]=- **/");
            // Compile Each Table
            foreach (massTable t in Tables)
            {
                // DEFINE runs before GET and PUT, so each table's contract class comes before the
                // functions that use it in the PHP file.
                if (TableGood(t))
                {
                    CompileTable_CREATE(t, "0", null, Gamma);
                    CompileTable_DEFINE(t, Gamma);
                    CompileTable_GET(t, Gamma);
                    CompileTable_PUT(t, Gamma);
                }
                else
                {
                    Console.Error.WriteLine("Table "+t.Name+" is bad");
                }
                // Runs for bad tables too, so the interface file has one blank separator line per
                // table.
                Gamma.sInterface.WriteLine();
            }
            // DONE
            Gamma.sDriver.WriteLine("?>");
            Gamma.sUpgrade.Flush();
            Gamma.sUpgrade.Close();
            Gamma.sDriver.Flush();
            Gamma.sDriver.Close();
            Gamma.sInterface.Flush();
            Gamma.sInterface.Close();
        }
    }
    // Shard Table / Field Mapping
    public class Model_ShardTable
    {
        /// <summary>
        /// Compared against massTable.Name when finding a table's shard groups.
        /// </summary>
        public String Table;
        /// <summary>
        /// Name of the object property whose value the generated PUT passes to connect as the
        /// route.
        /// </summary>
        public String Field;
        public Model_ShardTable(String t, String f)
        {
            Table = t;
            Field = f;
        }
    }
    // Shard Table / Query Mapping
    public class Model_ShardQuery
    {
        public String Name;
        public String SQL;
        public Model_ShardQuery(String n, String s)
        {
            Name = n;
            SQL = s;
        }
    }
    // Shard Group
    public class Model_ShardGroup
    {
        // Group Name
        public String Name;
        // Entrypoint
        public String Parameter;
        // Table,Fields in the Group
        public List<Model_ShardTable> Members;
        // All the queries from these groups
        public List<Model_ShardQuery> Queries;
        /// <summary>
        /// Name is written as the first argument of each generated connect call for this group's
        /// members.
        /// </summary>
        public Model_ShardGroup(String n,String p)
        {
            Name = n;
            Parameter = p;
            Members = new List<Model_ShardTable>();
            Queries = new List<Model_ShardQuery>();
        }
    }
    // Query Group
    class Model_UltraQuery
    {
        public Model_UltraQuery()
        {
        }
    }
}
