/*
 * Tests that drive the schema compiler end to end and in parts: Start runs the program's own entry
 * point on Demo.mass text inside a fresh temp folder, Output reads one generated file from that
 * folder, Parse runs lexer and parser directly into a Model_System, and Tokens lists the lexer's
 * visible tokens. Start, Parse and Tokens swap process-wide state (Console.Error, and for Start
 * also Console.Out and the current directory) and put it back in finally blocks. That sharing is
 * why parallel test runs are switched off. The remaining tests pin SQL, kira and PHP text and the
 * SQL types chosen for integer bit widths and string lengths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Antlr.Runtime;
using MassSHARD.Model;
using Xunit;

// Compile() writes into the working directory, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MassSHARD.Tests
{
    public class JobTests
    {
        // Runs the action with stderr captured, and returns what it wrote there.
        static string StdErr(Action run)
        {
            StringWriter e = new StringWriter();
            TextWriter oldErr = Console.Error;
            Console.SetError(e);
            // The finally puts the old writer back even when run throws; the exception then
            // propagates and nothing is returned.
            try { run(); }
            finally { Console.SetError(oldErr); }
            return e.ToString();
        }

        // Runs the program's own Main on the given Demo.mass text in a fresh folder, which it
        // returns; stdout and stderr are captured.
        static string Start(string demo, out string stdout, out string stderr)
        {
            // A random name gives every run its own folder, so files left by one test cannot
            // satisfy another test's assertions.
            string dir = Path.Combine(Path.GetTempPath(), "massshard-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Demo.mass"), demo);
            StringWriter o = new StringWriter();
            TextWriter oldOut = Console.Out;
            string oldDir = Directory.GetCurrentDirectory();
            Console.SetOut(o);
            // The current directory is process-wide, and the program writes its output files
            // there, so it must point at the new folder before Main runs.
            Directory.SetCurrentDirectory(dir);
            try
            {
                // The assembly holding Model_System is the program itself, and its entry point is
                // invoked with an empty argument array. Stderr is captured inside this call, so it
                // is kept apart from the stdout writer.
                stderr = StdErr(() => typeof(Model_System).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
            }
            finally
            {
                Directory.SetCurrentDirectory(oldDir);
                Console.SetOut(oldOut);
            }
            // Stdout is read only after Console.Out has been restored, so nothing written later
            // can reach it.
            stdout = o.ToString();
            return dir;
        }

        static string Output(string demo, string file)
        {
            // The file name depends on the schema: "default.*" when no name is given, and for
            // example "shop.library.php" for "name Shop;".
            return File.ReadAllText(Path.Combine(Start(demo, out _, out _), file));
        }

        static Model_System Parse(string text, out string stderr)
        {
            Model_System sys = null;
            // The chain feeds a string stream into the lexer, then into a token stream, and then
            // into the parser's sys rule. sys is set inside the lambda so that only stderr goes
            // through StdErr.
            stderr = StdErr(() => sys = new ShardlingParser(new CommonTokenStream(new ShardlingLexer(new ANTLRStringStream(text)))).sys());
            return sys;
        }

        [Fact]
        public void Start_CompilesShippedDemo()
        {
            string demo = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Demo.mass"));
            string dir = Start(demo, out string stdout, out string stderr);
            // Trim drops the line break after the one progress line.
            Assert.Equal("Compiling:default", stdout.Trim());
            Assert.Equal("", stderr);
            Assert.Contains("PRIMARY KEY (`id`)", File.ReadAllText(Path.Combine(dir, "default.sql")));
            Assert.Contains("void FriendRowPut(FriendRow o);", File.ReadAllText(Path.Combine(dir, "default.kira")));
            Assert.EndsWith("?>\n", File.ReadAllText(Path.Combine(dir, "default.library.php")));
        }

        [Fact]
        public void Parse_BuildsTheModelItDescribes()
        {
            // The extra ';' after table A's closing brace is accepted silently, because stderr
            // must stay empty.
            Model_System sys = Parse("name Shop; table A { primary auto key id; index search string<40> title; } ;"
                + " table B { bool b; real r; datetime d; string s; int16 n; }"
                + " group G on users { A with id; query Q : \"SELECT 1\"; }", out string stderr);
            Assert.Equal("", stderr);
            Assert.Equal("Shop", sys.Name);
            Assert.Equal(new[] { "A", "B" }, sys.Tables.ConvertAll(t => t.Name));
            massField id = sys.Tables[0].Fields[0], title = sys.Tables[0].Fields[1];
            // A primary key does not also count as indexed.
            Assert.True(id.Typing is Type_Key && id.Properties.Primary && id.Properties.Auto && !id.Properties.Indexed);
            Assert.Equal(40, ((Type_String)title.Typing).MaxString);
            Assert.True(title.Properties.Indexed && title.Properties.Search && !title.Properties.Primary);
            // A string with no length reports its length as 0, shown as "string0"; length 0 maps
            // to LONGTEXT in the string theory below.
            Assert.Equal(new[] { "bool", "real", "datetime", "string0", "int16" },
                sys.Tables[1].Fields.ConvertAll(f => f.Typing.str()));
            Model_ShardGroup g = sys.Groups[0];
            Assert.Equal(("G", "users"), (g.Name, g.Parameter));
            Assert.Equal(("A", "id"), (g.Members[0].Table, g.Members[0].Field));
            // The query text keeps its surrounding quotes, as STCON tokens do.
            Assert.Equal(("Q", "\"SELECT 1\""), (g.Queries[0].Name, g.Queries[0].SQL));
        }

        [Fact]
        public void Check_LeavesBadTablesOut()
        {
            // NoKey has no primary key, Loose has a key but no group member, and only Good has
            // both. The first two are reported and then left out of all three output files.
            string dir = Start("table NoKey { int x; } table Loose { primary key id; } table Good { primary key id; }"
                + " group G on h { NoKey with x; Good with id; }", out _, out string stderr);
            Assert.Contains("table:NoKey has no primary key", stderr);
            Assert.Contains("table:Loose is not sharded", stderr);
            Assert.Contains("Table NoKey is bad", stderr);
            Assert.Contains("Table Loose is bad", stderr);
            foreach (string file in new[] { "default.sql", "default.kira", "default.library.php" })
            {
                string text = File.ReadAllText(Path.Combine(dir, file));
                Assert.Contains("Good", text);
                Assert.DoesNotContain("NoKey", text);
                Assert.DoesNotContain("Loose", text);
            }
        }

        [Fact]
        public void Sql_WritesCreateTable()
        {
            // Columns come in field order, followed by the PRIMARY KEY, FULLTEXT and INDEX
            // clauses. A key is BIGINT(64), a string without a length is LONGTEXT, and int8 is
            // TINYINT(32).
            Assert.Equal("CREATE TABLE T\n(`id` BIGINT(64) NOT NULL,`s` LONGTEXT NOT NULL,`n` INT(32) NOT NULL,"
                + "`m` TINYINT(32) NOT NULL,PRIMARY KEY (`id`),FULLTEXT (`s`),INDEX (`n`))\nENGINE = MYISAM;\n",
                Output("table T { primary key id; search string s; index int32 n; int8 m; } group G on h { T with id; }", "default.sql"));
        }

        [Fact]
        public void Sql_SearchPrimaryFieldGetsFulltextOnly()
        {
            // A field that is both search and primary gets a FULLTEXT clause and no PRIMARY KEY
            // clause.
            string sql = Output("table T { search primary string<10> code; } group G on h { T with code; }", "default.sql");
            Assert.Contains("FULLTEXT (`code`))", sql);
            Assert.DoesNotContain("PRIMARY KEY", sql);
        }

        [Fact]
        public void Kira_WritesContractAndPrototypes()
        {
            // In the kira contract, key and datetime fields both become string, and int stays int.
            Assert.Equal("link contract TRow\n{\n\tstring id;\n\tbool b;\n\treal r;\n\tstring d;\n\tint n;\n}\n"
                + "TRow TRowGet(string objKey);\nvoid TRowPut(TRow o);\n\n",
                Output("table T { primary auto key id; bool b; real r; datetime d; int n; } group G on h { T with id; }", "default.kira"));
        }

        [Fact]
        public void Php_WritesContractGetAndPut()
        {
            // The name Shop appears lowercased in the file name and in the function prefix. T
            // belongs to two groups, so its Put connects to G with id and to H with n, in that
            // order.
            string php = Output("name Shop; table T { primary auto key id; int n; } group G on h { T with id; } group H on k { T with n; }",
                "shop.library.php");
            Assert.Contains("class CONTRACT_TRow\n{\n\tpublic $id;\n\tpublic $n;\n\tfunction __construct($s)\n", php);
            Assert.Contains("\t\t$this->id = $a['id'];\n\t\t$this->n = $a['n'];\n", php);
            Assert.Contains("function shop_NS_TRowGet($objKey)\n{\n\t$db = SYSTEM_KIRA_databaseGet();\n"
                + "\treturn new CONTRACT_TRow($db->get('T',$objKey));\n}\n", php);
            Assert.Contains("class funptr_shop_NS_TRowGet\n", php);
            // An id of '*' asks the database for a new guid. Any other id is used as the object
            // key as given.
            Assert.Contains("function shop_NS_TRowPut($o)\n{\n\t$db = SYSTEM_KIRA_databaseGet();\n"
                + "\t$sql = 'REPLACE INTO `T` (`id`,`n`) VALUES (';\n\t$obj = '';\n\t$objKey = '';\n"
                + "\tif($o->id=='*')\n\t{\n\t\t$o->id = $db->guid('T');\n\t\t$objKey = SECURE($o->id);\n\t\t$sql .= $objKey;\n\t}\n"
                + "\telse\n\t{\n\t\t$objKey = $o->id;\n\t\t$sql .= SECURE($o->id);\n\t}\n\t$obj .= 'id='.fa1($o->id);\n"
                + "\t$sql .= ','.SECUREN($o->n);\n\t$obj .= ';n='.fa1($o->n);\n\t$sql .= ');';\n"
                + "\t$db->beginPUT('T',$objKey,$obj,$sql);\n\t$db->connect('G',$o->id);\n\t$db->connect('H',$o->n);\n"
                + "\t$db->endPUT();\n}\nclass funptr_shop_NS_TRowPut\n{\n\tpublic function Ev($o)\n\t{\n"
                + "\t\tshop_NS_TRowPut($o);\n\t}\n}\n", php);
        }

        /// <summary>
        /// Each case places one field after the primary key id, so its SQL piece starts with ','.
        /// The cases pin the helper per type: SECURER for real, SECUREN for bool and int16, and
        /// SECURE for int32 and datetime. They also pin the key and guid paths for primary and auto
        /// fields.
        /// </summary>
        [Theory]
        [InlineData("real v", "\t$sql .= ','.SECURER($o->v);")]
        [InlineData("bool v", "\t$sql .= ','.SECUREN($o->v);")]
        [InlineData("int16 v", "\t$sql .= ','.SECUREN($o->v);")]
        [InlineData("int32 v", "\t$sql .= ','.SECURE($o->v);")]
        [InlineData("datetime v", "\t$sql .= ','.SECURE($o->v);")]
        [InlineData("primary int v", "\t\t$objKey = $o->v;")]
        [InlineData("auto int v", "\t\t$o->v = $db->guid('T');\n\t\t$temp = SECURE($o->v);\n\t\t$sql .= ','.$temp;\n")]
        public void Php_RowPutEscapesByType(string field, string expected)
        {
            Assert.Contains(expected, Output("table T { primary key id; " + field + "; } group G on h { T with id; }", "default.library.php"));
        }

        /// <summary>
        /// Bit widths pick the SQL type: 24 bits gives MEDIUMINT(32) and 48 bits gives BIGINT(64).
        /// </summary>
        [Theory]
        [InlineData(8, "TINYINT(32)")]
        [InlineData(16, "SMALLINT(32)")]
        [InlineData(24, "MEDIUMINT(32)")]
        [InlineData(32, "INT(32)")]
        [InlineData(48, "BIGINT(64)")]
        public void Types_IntegerSqlType(int bits, string sql)
        {
            Assert.Equal(sql, new Type_Integer(bits).sqlType());
        }

        /// <summary>
        /// The cases mark the boundaries: 15 stays CHAR, 16 becomes VARCHAR, and 128, 256 and 16000
        /// map to TINYTEXT, TEXT and MEDIUMTEXT. Zero and 16000000 both map to LONGTEXT.
        /// </summary>
        [Theory]
        [InlineData(0, "LONGTEXT")]
        [InlineData(15, "CHAR(15)")]
        [InlineData(16, "VARCHAR(16)")]
        [InlineData(128, "TINYTEXT")]
        [InlineData(256, "TEXT")]
        [InlineData(16000, "MEDIUMTEXT")]
        [InlineData(16000000, "LONGTEXT")]
        public void Types_StringSqlType(int length, string sql)
        {
            Assert.Equal(sql, new Type_String(length).sqlType());
        }

        /// <summary>
        /// NextToken is pulled until EOF. Hidden-channel tokens, which are whitespace, are dropped,
        /// and each remaining token is shown as its token name followed by its text.
        /// </summary>
        static List<string> Tokens(string text, out string stderr)
        {
            List<string> tokens = new List<string>();
            stderr = StdErr(() =>
            {
                ShardlingLexer lexer = new ShardlingLexer(new ANTLRStringStream(text));
                for (IToken t = lexer.NextToken(); t.Type != ShardlingParser.EOF; t = lexer.NextToken())
                    if (t.Channel != BaseRecognizer.Hidden) tokens.Add(ShardlingParser.tokenNames[t.Type] + " " + t.Text);
            });
            return tokens;
        }

        [Fact]
        public void Lexer_KeywordsAreWholeWordsAndStringsKeepEscapes()
        {
            // Keywords match only whole words, so int8x and integer come out as IDENT. The string
            // token keeps its quotes and the backslash escape.
            Assert.Equal(new[] { "'int8' int8", "IDENT int8x", "IDENT integer", "INTEGER 42", "';' ;", "STCON \"a \\\" b\"" },
                Tokens("int8 int8x\ninteger\t42; \"a \\\" b\"", out string stderr));
            Assert.Equal("", stderr);
        }

        [Fact]
        public void Lexer_ReportsAndSkipsUnknownCharacter()
        {
            // The '#' is reported once and then skipped, and lexing goes on with the next token.
            Assert.Equal(new[] { "'table' table", "IDENT T" }, Tokens("table # T", out string stderr));
            Assert.Equal("line 1:7 no viable alternative at character '#'", stderr.Trim());
        }

        [Fact]
        public void Parser_ReportsMissingSemicolonAndStillBuildsTable()
        {
            // The parser reports the missing ';' and recovers. Field id is still added, and the
            // group that follows is parsed.
            Model_System sys = Parse("table A { primary key id } group G on h { A with id; }", out string stderr);
            Assert.Equal("line 1:26 missing ';' at '}'", stderr.Trim());
            Assert.Equal("id", sys.Tables[0].Fields[0].Name);
            Assert.Equal("A", sys.Groups[0].Members[0].Table);
        }
    }
}
