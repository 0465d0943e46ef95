/*
 * Parses a Shardling token stream into a model of a system: its name, its tables with typed
 * fields, and its shard groups, which hold table bindings and queries. sys is the entry rule. It
 * calls table and group; table calls fset, fset calls field, field calls fprop and then ttype, and
 * group calls gtb and gqry. Each rule picks an alternative from one token of lookahead
 * (input.LA(1)), consumes tokens with Match, and builds its result as it goes. A
 * RecognitionException is reported and recovered from inside the rule that hit it, and that rule
 * then returns whatever it had built so far, which may be null.
 */
using System.Collections.Generic;
using Antlr.Runtime;
using IToken = Antlr.Runtime.IToken;
using Antlr.Runtime.Tree;
using Hashtable = System.Collections.Hashtable;
using TreeAdaptor = Antlr.Runtime.Tree.ITreeAdaptor;

namespace MassSHARD.Model
{
public class ShardlingParser : Parser {

    /// <summary>
    /// Token types of the non-literal tokens. Keywords and punctuation have types 9 to 35 with no
    /// named constant, and the rules below match them by those raw numbers.
    /// </summary>
    public const int INTEGER=4;
    public const int WS=8;
    public const int ESC=7;
    public const int IDENT=5;
    public const int EOF=-1;
    public const int STCON=6;

    /// <summary>
    /// Indexed by token type: entry 4 is INTEGER, entry 9 is 'int' and entry 35 is 'name'. The
    /// number each rule passes to Match or tests in a switch can be read off its position here.
    /// </summary>
    public static readonly string[] tokenNames = new string[] {
        "<invalid>", "<EOR>", "<DOWN>", "<UP>", "INTEGER", "IDENT", "STCON", "ESC", "WS", "'int'", "'int8'", "'int16'", "'int32'", "'int48'", "'int64'", "'bool'", "'real'", "'key'", "'datetime'", "'string'", "'<'", "'>'", "'index'", "'search'", "'primary'", "'auto'", "';'", "'table'", "'{'", "'}'", "'with'", "'query'", "':'", "'group'", "'on'", "'name'"
    };

    /// <summary>
    /// The token stream's position and the base class's follow stack are the parse state shared by
    /// every rule method. Runtime trace output is sent to standard error.
    /// </summary>
    public ShardlingParser(ITokenStream input)
    	: base(input) {
        InitializeCyclicDFAs();
        TraceDestination = System.Console.Error;
    }
    
    /// <summary>
    /// The runtime uses this table to name tokens when it formats error messages.
    /// </summary>
    override public string[] TokenNames {
		get { return ShardlingParser.tokenNames; }
    }

    override public string GrammarFileName {
		get { return "E:\\MassSHARD\\MassSHARD\\Parser\\Shardling.g"; }
    }


    // $ANTLR start "ttype"
    // Parser/Shardling.g:17:1: ttype returns [massType value] : ( 'int' | 'int8' | 'int16' | 'int32' | 'int48' | 'int64' | 'bool' | 'real' | 'key' | 'datetime' | 'string' ( '<' k= INTEGER '>' )? );
    public massType ttype() {
        // Maps one type keyword to a massType. The first switch turns lookahead types 9 to 19 into
        // alternatives 1 to 11, and the second switch consumes that keyword and builds the type.
        massType value = null;
        // Holds the INTEGER token of a string<n> suffix and stays null when there is no suffix.
        IToken k = null;

        try {
            // Parser/Shardling.g:18:3: ( 'int' | 'int8' | 'int16' | 'int32' | 'int48' | 'int64' | 'bool' | 'real' | 'key' | 'datetime' | 'string' ( '<' k= INTEGER '>' )? )
            int alt2 = 11;
            switch ( input.LA(1) ) {
            case 9:
                {
                alt2 = 1;
                }
                break;
            case 10:
                {
                alt2 = 2;
                }
                break;
            case 11:
                {
                alt2 = 3;
                }
                break;
            case 12:
                {
                alt2 = 4;
                }
                break;
            case 13:
                {
                alt2 = 5;
                }
                break;
            case 14:
                {
                alt2 = 6;
                }
                break;
            case 15:
                {
                alt2 = 7;
                }
                break;
            case 16:
                {
                alt2 = 8;
                }
                break;
            case 17:
                {
                alt2 = 9;
                }
                break;
            case 18:
                {
                alt2 = 10;
                }
                break;
            case 19:
                {
                alt2 = 11;
                }
                break;
            default:
                // Throwing here skips the second switch, so a missing type keyword leaves value
                // null once the catch has reported the error. For example, in 'index id;' fprop
                // consumes 'index' and ttype then sees an IDENT.
                throw new NoViableAltException("17:1: ttype returns [massType value] : ( 'int' | 'int8' | 'int16' | 'int32' | 'int48' | 'int64' | 'bool' | 'real' | 'key' | 'datetime' | 'string' ( '<' k= INTEGER '>' )? );", 2, 0, input);
            }
            
            switch (alt2) 
            {
                case 1 :
                    // Parser/Shardling.g:18:5: 'int'
                    {
                    	Match(input, 9, FOLLOW_9_in_ttype55);
								// 'int' gives Type_Integer(24), while 'int8' to 'int64' pass the
								// number written in their keyword, as the cases below show.
								value = new Type_Integer(24);
                    }
                    break;
                case 2 :
                    // Parser/Shardling.g:19:5: 'int8'
                    {
                    	Match(input, 10, FOLLOW_10_in_ttype64);
								value = new Type_Integer(8);
                    }
                    break;
                case 3 :
                    // Parser/Shardling.g:20:5: 'int16'
                    {
                    	Match(input, 11, FOLLOW_11_in_ttype73);
								value = new Type_Integer(16);
                    }
                    break;
                case 4 :
                    // Parser/Shardling.g:21:5: 'int32'
                    {
                    	Match(input, 12, FOLLOW_12_in_ttype81);
								value = new Type_Integer(32);
                    }
                    break;
                case 5 :
                    // Parser/Shardling.g:22:5: 'int48'
                    {
                    	Match(input, 13, FOLLOW_13_in_ttype89);
								value = new Type_Integer(48);
                    }
                    break;
                case 6 :
                    // Parser/Shardling.g:23:5: 'int64'
                    {
                    	Match(input, 14, FOLLOW_14_in_ttype97);
								value = new Type_Integer(64);
                    }
                    break;
                case 7 :
                    // Parser/Shardling.g:24:5: 'bool'
                    {
                    	Match(input, 15, FOLLOW_15_in_ttype105);
								value = new Type_Boolean();
                    }
                    break;
                case 8 :
                    // Parser/Shardling.g:25:5: 'real'
                    {
                    	Match(input, 16, FOLLOW_16_in_ttype114);
								value = new Type_Real();
                    }
                    break;
                case 9 :
                    // Parser/Shardling.g:26:5: 'key'
                    {
                    	Match(input, 17, FOLLOW_17_in_ttype123);
								value = new Type_Key();
                    }
                    break;
                case 10 :
                    // Parser/Shardling.g:27:5: 'datetime'
                    {
                    	Match(input, 18, FOLLOW_18_in_ttype132);
								value = new Type_DateTime();
                    }
                    break;
                case 11 :
                    // Parser/Shardling.g:28:5: 'string' ( '<' k= INTEGER '>' )?
                    {
                    	Match(input, 19, FOLLOW_19_in_ttype139);
								// A bare 'string' keeps argument 0. That value is replaced only
								// when the next token is '<' (type 20).
								value = new Type_String(0);
                    	// Parser/Shardling.g:29:5: ( '<' k= INTEGER '>' )?
                    	int alt1 = 2;
                    	int LA1_0 = input.LA(1);
                    	
                    	if ( (LA1_0 == 20) )
                    	{
                    	    alt1 = 1;
                    	}
                    	switch (alt1) 
                    	{
                    	    case 1 :
                    	        // Parser/Shardling.g:29:6: '<' k= INTEGER '>'
                    	        {
                    	        	Match(input, 20, FOLLOW_20_in_ttype146);
                    	        	// LT(1) reads the INTEGER token before Match consumes it, so
                    	        	// its text is still at hand after the closing '>' is matched.
                    	        	k = input.LT(1);
                    	        	Match(input, INTEGER, FOLLOW_INTEGER_in_ttype150);
                    	        	Match(input, 21, FOLLOW_21_in_ttype152);
                    	        			// For string<64>, k.Text is "64" and the result is
                    	        			// Type_String(64). A number too large for int makes
                    	        			// int.Parse throw OverflowException, which is not a
                    	        			// RecognitionException, so it leaves this method
                    	        			// uncaught.
                    	        			value = new Type_String(int.Parse(k.Text));
                    	        }
                    	        break;
                    	
                    	}
                    }
                    break;
            
            }
        }
        catch (RecognitionException e) {
            // ReportError reports the error, and Recover skips input tokens to resynchronise using
            // the follow sets pushed by the callers. The method then returns whatever value was
            // assigned before the failure.
            ReportError(e);
            Recover(input,e);
        }
        finally {
        }
        return value;
    }
    // $ANTLR end "ttype"


    // $ANTLR start "fprop"
    // Parser/Shardling.g:32:1: fprop returns [massFieldProperties value] : ( 'index' | 'search' | 'primary' | 'auto' )* ;
    public massFieldProperties fprop() {
        massFieldProperties value = null;
        try {
            // Parser/Shardling.g:33:3: ( ( 'index' | 'search' | 'primary' | 'auto' )* )
            // Parser/Shardling.g:34:3: ( 'index' | 'search' | 'primary' | 'auto' )*
            {
            	// The properties object is created before the loop, so zero keywords still yield a
            	// non-null value on which this method has set no flag.
            	value = new massFieldProperties();
            	// Parser/Shardling.g:35:3: ( 'index' | 'search' | 'primary' | 'auto' )*
            	do 
            	{
            	    // Lookahead 22 to 25 ('index', 'search', 'primary', 'auto') selects a case.
            	    // Any other token leaves alt3 at 5, which falls to default and ends the loop
            	    // without consuming that token. Keywords may come in any order and may repeat,
            	    // so 'primary auto primary' sets Primary and Auto.
            	    int alt3 = 5;
            	    switch ( input.LA(1) ) 
            	    {
            	    case 22:
            	    	{
            	        alt3 = 1;
            	        }
            	        break;
            	    case 23:
            	    	{
            	        alt3 = 2;
            	        }
            	        break;
            	    case 24:
            	    	{
            	        alt3 = 3;
            	        }
            	        break;
            	    case 25:
            	    	{
            	        alt3 = 4;
            	        }
            	        break;
            	
            	    }
            	
            		switch (alt3) 
            			{
            			case 1 :
            			    // Parser/Shardling.g:36:5: 'index'
            			    {
            			    	Match(input, 22, FOLLOW_22_in_fprop179);
            			    			value.Indexed = true;
            			    }
            			    break;
            			case 2 :
            			    // Parser/Shardling.g:37:5: 'search'
            			    {
            			    	Match(input, 23, FOLLOW_23_in_fprop188);
            			    			value.Search = true;
            			    }
            			    break;
            			case 3 :
            			    // Parser/Shardling.g:38:5: 'primary'
            			    {
            			    	Match(input, 24, FOLLOW_24_in_fprop196);
            			    			value.Primary = true;
            			    }
            			    break;
            			case 4 :
            			    // Parser/Shardling.g:39:5: 'auto'
            			    {
            			    	Match(input, 25, FOLLOW_25_in_fprop204);
            			    			value.Auto = true;
            			    }
            			    break;
            			
            			default:
            			    // The goto leaves through the label below, because a break here would
            			    // exit only the switch and not the do-while(true).
            			    goto loop3;
            	    }
            	} while (true);
            	
            	loop3:
            		;	// Stops C# compiler whinging that label 'loop3' has no statements

            }

        }
        catch (RecognitionException e) {
            ReportError(e);
            Recover(input,e);
        }
        finally {
        }
        return value;
    }
    // $ANTLR end "fprop"


    // $ANTLR start "field"
    // Parser/Shardling.g:43:1: field returns [massField value] : prop= fprop type= ttype ident= IDENT ;
    public massField field() {
        // Reads properties, then a type, then the field name, in that fixed order. fprop accepts
        // zero keywords, so a field may begin directly with a type keyword, as in 'int64 id'.
        massField value = null;
        IToken ident = null;
        massFieldProperties prop = null;

        massType type = null;

        try {
            // Parser/Shardling.g:44:3: (prop= fprop type= ttype ident= IDENT )
            // Parser/Shardling.g:45:3: prop= fprop type= ttype ident= IDENT
            {
            	// PushFollow records which tokens may come after the sub-rule, so that error
            	// recovery inside it can resynchronise. Each PushFollow is paired with a PopFollow
            	// to keep that stack balanced.
            	PushFollow(FOLLOW_fprop_in_field232);
            	prop = fprop();
            	PopFollow();
            	PushFollow(FOLLOW_ttype_in_field236);
            	type = ttype();
            	PopFollow();
            	// The IDENT token is captured before Match consumes it; every rule here keeps
            	// token text this way.
            	ident = input.LT(1);
            	Match(input, IDENT, FOLLOW_IDENT_in_field240);
            	// type is null when ttype found no type keyword, because ttype reports the error
            	// and returns instead of throwing, and that null is passed into massField as it
            	// is.
            	value = new massField(prop, type, ident.Text);
            }

        }
        catch (RecognitionException e) {
            ReportError(e);
            Recover(input,e);
        }
        finally {
        }
        return value;
    }
    // $ANTLR end "field"


    // $ANTLR start "fset"
    // Parser/Shardling.g:48:1: fset returns [List<massField> value] : (f= field ';' )* ;
    public List<massField> fset() {
        List<massField> value = null;
        massField f = null;

        try {
            // Parser/Shardling.g:49:3: ( (f= field ';' )* )
            // Parser/Shardling.g:50:3: (f= field ';' )*
            {
            	// The list is created first, so an empty field block yields an empty list rather
            	// than null.
            	value = new List<massField>();
            	// Parser/Shardling.g:51:3: (f= field ';' )*
            	do 
            	{
            	    int alt4 = 2;
            	    int LA4_0 = input.LA(1);
            	    
            	    // A field may begin with any type keyword (9 to 19) or any property keyword
            	    // (22 to 25), because fprop can match nothing. Any other token, such as the
            	    // closing '}' (29), ends the loop.
            	    if ( ((LA4_0 >= 9 && LA4_0 <= 19) || (LA4_0 >= 22 && LA4_0 <= 25)) )
            	    {
            	        alt4 = 1;
            	    }
            	    
            	
            		switch (alt4) 
            			{
            			case 1 :
            			    // Parser/Shardling.g:51:5: f= field ';'
            			    {
            			    	PushFollow(FOLLOW_field_in_fset270);
            			    	f = field();
            			    	PopFollow();
            			    	// Each field must be followed by ';' (26). The field is added only
            			    	// after that match, and the list keeps source order.
            			    	Match(input, 26, FOLLOW_26_in_fset272);
            			    			value.Add(f);
            			    }
            			    break;
            			
            			default:
            			    goto loop4;
            	    }
            	} while (true);
            	
            	loop4:
            		;	// Stops C# compiler whinging that label 'loop4' has no statements

            }

        }
        catch (RecognitionException e) {
            ReportError(e);
            Recover(input,e);
        }
        finally {
        }
        return value;
    }
    // $ANTLR end "fset"


    // $ANTLR start "table"
    // Parser/Shardling.g:56:1: table returns [massTable value] : 'table' ident= IDENT '{' fields= fset '}' ;
    public massTable table() {
        massTable value = null;
        IToken ident = null;
        List<massField> fields = null;

        try {
            // Parser/Shardling.g:57:3: ( 'table' ident= IDENT '{' fields= fset '}' )
            // Parser/Shardling.g:58:3: 'table' ident= IDENT '{' fields= fset '}'
            {
            	// Matches 'table' (27), the table name, '{' (28), the fields and '}' (29). For
            	// 'table T { int64 id; }' the result is a massTable named T with one field.
            	Match(input, 27, FOLLOW_27_in_table295);
            	ident = input.LT(1);
            	Match(input, IDENT, FOLLOW_IDENT_in_table299);
            	Match(input, 28, FOLLOW_28_in_table301);
            	PushFollow(FOLLOW_fset_in_table305);
            	fields = fset();
            	PopFollow();
            	Match(input, 29, FOLLOW_29_in_table307);
            			value = new massTable(ident.Text, fields);
            }

        }
        catch (RecognitionException e) {
            ReportError(e);
            Recover(input,e);
        }
        finally {
        }
        return value;
    }
    // $ANTLR end "table"


    // $ANTLR start "gtb"
    // Parser/Shardling.g:64:1: gtb returns [Model_ShardTable value] : tname= IDENT 'with' sharding= IDENT ';' ;
    public Model_ShardTable gtb() {
        Model_ShardTable value = null;
        IToken tname = null;
        IToken sharding = null;

        try {
            // Parser/Shardling.g:65:3: (tname= IDENT 'with' sharding= IDENT ';' )
            // Parser/Shardling.g:66:3: tname= IDENT 'with' sharding= IDENT ';'
            {
            	// Binds a table name to a second name: 'Users with Region;' builds
            	// Model_ShardTable("Users", "Region"). The rule has no leading keyword, so group
            	// chooses it whenever the lookahead is an IDENT.
            	tname = input.LT(1);
            	Match(input, IDENT, FOLLOW_IDENT_in_gtb329);
            	Match(input, 30, FOLLOW_30_in_gtb331);
            	sharding = input.LT(1);
            	Match(input, IDENT, FOLLOW_IDENT_in_gtb335);
            	Match(input, 26, FOLLOW_26_in_gtb337);
            			value = new Model_ShardTable(tname.Text, sharding.Text);
            }

        }
        catch (RecognitionException e) {
            ReportError(e);
            Recover(input,e);
        }
        finally {
        }
        return value;
    }
    // $ANTLR end "gtb"


    // $ANTLR start "gqry"
    // Parser/Shardling.g:69:1: gqry returns [Model_ShardQuery value] : 'query' tname= IDENT ':' query= STCON ';' ;
    public Model_ShardQuery gqry() {
        Model_ShardQuery value = null;
        IToken tname = null;
        IToken query = null;

        try {
            // Parser/Shardling.g:70:3: ( 'query' tname= IDENT ':' query= STCON ';' )
            // Parser/Shardling.g:71:3: 'query' tname= IDENT ':' query= STCON ';'
            {
            	// Matches 'query' (31), a table name, ':' (32), a string constant and ';' (26).
            	// The STCON token's text is passed to Model_ShardQuery exactly as the token holds
            	// it.
            	Match(input, 31, FOLLOW_31_in_gqry357);
            	tname = input.LT(1);
            	Match(input, IDENT, FOLLOW_IDENT_in_gqry361);
            	Match(input, 32, FOLLOW_32_in_gqry363);
            	query = input.LT(1);
            	Match(input, STCON, FOLLOW_STCON_in_gqry367);
            	Match(input, 26, FOLLOW_26_in_gqry369);
            			value = new Model_ShardQuery(tname.Text, query.Text);
            }

        }
        catch (RecognitionException e) {
            ReportError(e);
            Recover(input,e);
        }
        finally {
        }
        return value;
    }
    // $ANTLR end "gqry"


    // $ANTLR start "group"
    // Parser/Shardling.g:74:1: group returns [Model_ShardGroup value] : 'group' gname= IDENT 'on' host= IDENT '{' ( gtb | gqry )* '}' ;
    public Model_ShardGroup group() {
        Model_ShardGroup value = null;
        IToken gname = null;
        IToken host = null;
        Model_ShardTable memberTable = null;

        Model_ShardQuery memberQuery = null;

        try {
            // Parser/Shardling.g:75:3: ( 'group' gname= IDENT 'on' host= IDENT '{' ( gtb | gqry )* '}' )
            // Parser/Shardling.g:76:3: 'group' gname= IDENT 'on' host= IDENT '{' ( gtb | gqry )* '}'
            {
            	Match(input, 33, FOLLOW_33_in_group389);
            	gname = input.LT(1);
            	Match(input, IDENT, FOLLOW_IDENT_in_group393);
            	Match(input, 34, FOLLOW_34_in_group395);
            	host = input.LT(1);
            	Match(input, IDENT, FOLLOW_IDENT_in_group399);
            			// The group is built before '{' is matched so the loop below can append to
            			// it. A failure after this point still returns the partly filled group.
            			value = new Model_ShardGroup(gname.Text, host.Text);
            	Match(input, 28, FOLLOW_28_in_group405);
            	// Parser/Shardling.g:78:5: ( gtb | gqry )*
            	do 
            	{
            	    int alt5 = 3;
            	    int LA5_0 = input.LA(1);
            	    
            	    // An IDENT can only start a gtb, and 'query' (31) can only start a gqry. Any
            	    // other token, normally '}', ends the loop. Table bindings and queries may
            	    // therefore interleave in any order, with each list keeping source order.
            	    if ( (LA5_0 == IDENT) )
            	    {
            	        alt5 = 1;
            	    }
            	    else if ( (LA5_0 == 31) )
            	    {
            	        alt5 = 2;
            	    }
            	    
            	
            		switch (alt5) 
            			{
            			case 1 :
            			    // Parser/Shardling.g:79:7: gtb
            			    {
            			    	PushFollow(FOLLOW_gtb_in_group414);
            			    	memberTable = gtb();
            			    	PopFollow();
            			    	value.Members.Add(memberTable);
            			    
            			    }
            			    break;
            			case 2 :
            			    // Parser/Shardling.g:80:7: gqry
            			    {
            			    	PushFollow(FOLLOW_gqry_in_group427);
            			    	memberQuery = gqry();
            			    	PopFollow();
            			    	value.Queries.Add(memberQuery);
            			    
            			    }
            			    break;
            			
            			default:
            			    goto loop5;
            	    }
            	} while (true);
            	
            	loop5:
            		;	// Stops C# compiler whinging that label 'loop5' has no statements
            	
            	// The closing '}' (29) is matched only after the loop, so a group with an empty
            	// body, 'group G on H { }', is accepted.
            	Match(input, 29, FOLLOW_29_in_group438);
            }

        }
        catch (RecognitionException e) {
            ReportError(e);
            Recover(input,e);
        }
        finally {
        }
        return value;
    }
    // $ANTLR end "group"


    // $ANTLR start "sys"
    // Parser/Shardling.g:85:1: sys returns [Model_System value] : ( 'name' ident= IDENT ';' | t= table | group | ';' )* ;
    public Model_System sys() {
        Model_System value = null;
        IToken ident = null;
        massTable t = null;

        Model_ShardGroup shardGroup = null;

        try {
            // Parser/Shardling.g:86:3: ( ( 'name' ident= IDENT ';' | t= table | group | ';' )* )
            // Parser/Shardling.g:87:3: ( 'name' ident= IDENT ';' | t= table | group | ';' )*
            {
            	// The result is created before any token is read, so even empty input yields a
            	// Model_System.
            	value = new Model_System();
            	// Parser/Shardling.g:88:3: ( 'name' ident= IDENT ';' | t= table | group | ';' )*
            	do 
            	{
            	    int alt6 = 5;
            	    // Lookahead 35 ('name'), 27 ('table'), 33 ('group') and 26 (';') select cases
            	    // 1 to 4. Any lookahead that selects none of those cases in the second switch
            	    // ends the loop without being consumed. This rule never matches EOF itself, so
            	    // any trailing input is left to the caller.
            	    switch ( input.LA(1) ) 
            	    {
            	    case 35:
            	    	{
            	        alt6 = 1;
            	        }
            	        break;
            	    case 27:
            	    	{
            	        alt6 = 2;
            	        }
            	        break;
            	    case 33:
            	    	{
            	        alt6 = 3;
            	        }
            	        break;
            	    case 26:
            	    	{
            	        alt6 = 4;
            	        }
            	        break;
            	    case 34:
            	    	{
            	        alt6 = 5;
            	        }
            	        break;
            	
            	    }
            	
            		switch (alt6) 
            			{
            			case 1 :
            			    // Parser/Shardling.g:89:5: 'name' ident= IDENT ';'
            			    {
            			    	Match(input, 35, FOLLOW_35_in_sys461);
            			    	ident = input.LT(1);
            			    	Match(input, IDENT, FOLLOW_IDENT_in_sys465);
            			    	Match(input, 26, FOLLOW_26_in_sys467);
            			    			// A later 'name' statement overwrites an earlier one, so
            			    			// the last name in the source wins.
            			    			value.Name = ident.Text;
            			    
            			    }
            			    break;
            			case 2 :
            			    // Parser/Shardling.g:90:5: t= table
            			    {
            			    	PushFollow(FOLLOW_table_in_sys476);
            			    	t = table();
            			    	PopFollow();
            			    	value.Tables.Add(t);
            			    
            			    }
            			    break;
            			case 3 :
            			    // Parser/Shardling.g:91:5: group
            			    {
            			    	PushFollow(FOLLOW_group_in_sys485);
            			    	shardGroup = group();
            			    	PopFollow();
            			    	// Tables and groups go into separate lists in the order they
            			    	// appear, and this parser does not link one list to the other.
            			    	value.Groups.Add(shardGroup);
            			    
            			    }
            			    break;
            			case 4 :
            			    // Parser/Shardling.g:92:5: ';'
            			    {
            			    	// A lone ';' is consumed and ignored, so empty statements may
            			    	// appear between top-level items.
            			    	Match(input, 26, FOLLOW_26_in_sys492);
            			    
            			    }
            			    break;
            			
            			default:
            			    goto loop6;
            	    }
            	} while (true);
            	
            	loop6:
            		;	// Stops C# compiler whinging that label 'loop6' has no statements

            }

        }
        catch (RecognitionException e) {
            ReportError(e);
            Recover(input,e);
        }
        finally {
        }
        return value;
    }
    // $ANTLR end "sys"

	#region DFA

	private void InitializeCyclicDFAs()
	{
	}

	#endregion


	#region Follow sets
	/// <summary>
	/// Each BitSet has one bit per token type and marks the tokens that may follow a given match;
	/// Match and PushFollow pass these sets to the runtime for error recovery. Bit 1 is &lt;EOR&gt;
	/// (end of rule), so 0x2UL means the rule may end right there.
	/// </summary>
	public static readonly BitSet FOLLOW_9_in_ttype55 = new BitSet(new ulong[]{0x2UL});
	public static readonly BitSet FOLLOW_10_in_ttype64 = new BitSet(new ulong[]{0x2UL});
	public static readonly BitSet FOLLOW_11_in_ttype73 = new BitSet(new ulong[]{0x2UL});
	public static readonly BitSet FOLLOW_12_in_ttype81 = new BitSet(new ulong[]{0x2UL});
	public static readonly BitSet FOLLOW_13_in_ttype89 = new BitSet(new ulong[]{0x2UL});
	public static readonly BitSet FOLLOW_14_in_ttype97 = new BitSet(new ulong[]{0x2UL});
	public static readonly BitSet FOLLOW_15_in_ttype105 = new BitSet(new ulong[]{0x2UL});
	public static readonly BitSet FOLLOW_16_in_ttype114 = new BitSet(new ulong[]{0x2UL});
	public static readonly BitSet FOLLOW_17_in_ttype123 = new BitSet(new ulong[]{0x2UL});
	public static readonly BitSet FOLLOW_18_in_ttype132 = new BitSet(new ulong[]{0x2UL});
	/// <summary>
	/// 0x100002UL sets bits 1 and 20, so after 'string' the rule may end or a '&lt;' may follow,
	/// which matches the optional size suffix.
	/// </summary>
	public static readonly BitSet FOLLOW_19_in_ttype139 = new BitSet(new ulong[]{0x100002UL});
	public static readonly BitSet FOLLOW_20_in_ttype146 = new BitSet(new ulong[]{0x10UL});
	public static readonly BitSet FOLLOW_INTEGER_in_ttype150 = new BitSet(new ulong[]{0x200000UL});
	public static readonly BitSet FOLLOW_21_in_ttype152 = new BitSet(new ulong[]{0x2UL});
	public static readonly BitSet FOLLOW_22_in_fprop179 = new BitSet(new ulong[]{0x3C00002UL});
	public static readonly BitSet FOLLOW_23_in_fprop188 = new BitSet(new ulong[]{0x3C00002UL});
	public static readonly BitSet FOLLOW_24_in_fprop196 = new BitSet(new ulong[]{0x3C00002UL});
	public static readonly BitSet FOLLOW_25_in_fprop204 = new BitSet(new ulong[]{0x3C00002UL});
	/// <summary>
	/// 0xFFE00UL sets bits 9 to 19, so after fprop only a type keyword may come next.
	/// </summary>
	public static readonly BitSet FOLLOW_fprop_in_field232 = new BitSet(new ulong[]{0xFFE00UL});
	public static readonly BitSet FOLLOW_ttype_in_field236 = new BitSet(new ulong[]{0x20UL});
	public static readonly BitSet FOLLOW_IDENT_in_field240 = new BitSet(new ulong[]{0x2UL});
	public static readonly BitSet FOLLOW_field_in_fset270 = new BitSet(new ulong[]{0x4000000UL});
	/// <summary>
	/// 0x3CFFE02UL sets bit 1, bits 9 to 19 and bits 22 to 25: after a field's ';' either the rule
	/// ends or another field begins, the same test the fset loop makes.
	/// </summary>
	public static readonly BitSet FOLLOW_26_in_fset272 = new BitSet(new ulong[]{0x3CFFE02UL});
	public static readonly BitSet FOLLOW_27_in_table295 = new BitSet(new ulong[]{0x20UL});
	public static readonly BitSet FOLLOW_IDENT_in_table299 = new BitSet(new ulong[]{0x10000000UL});
	public static readonly BitSet FOLLOW_28_in_table301 = new BitSet(new ulong[]{0x23CFFE00UL});
	public static readonly BitSet FOLLOW_fset_in_table305 = new BitSet(new ulong[]{0x20000000UL});
	public static readonly BitSet FOLLOW_29_in_table307 = new BitSet(new ulong[]{0x2UL});
	public static readonly BitSet FOLLOW_IDENT_in_gtb329 = new BitSet(new ulong[]{0x40000000UL});
	public static readonly BitSet FOLLOW_30_in_gtb331 = new BitSet(new ulong[]{0x20UL});
	public static readonly BitSet FOLLOW_IDENT_in_gtb335 = new BitSet(new ulong[]{0x4000000UL});
	public static readonly BitSet FOLLOW_26_in_gtb337 = new BitSet(new ulong[]{0x2UL});
	public static readonly BitSet FOLLOW_31_in_gqry357 = new BitSet(new ulong[]{0x20UL});
	public static readonly BitSet FOLLOW_IDENT_in_gqry361 = new BitSet(new ulong[]{0x100000000UL});
	public static readonly BitSet FOLLOW_32_in_gqry363 = new BitSet(new ulong[]{0x40UL});
	public static readonly BitSet FOLLOW_STCON_in_gqry367 = new BitSet(new ulong[]{0x4000000UL});
	public static readonly BitSet FOLLOW_26_in_gqry369 = new BitSet(new ulong[]{0x2UL});
	public static readonly BitSet FOLLOW_33_in_group389 = new BitSet(new ulong[]{0x20UL});
	public static readonly BitSet FOLLOW_IDENT_in_group393 = new BitSet(new ulong[]{0x400000000UL});
	public static readonly BitSet FOLLOW_34_in_group395 = new BitSet(new ulong[]{0x20UL});
	public static readonly BitSet FOLLOW_IDENT_in_group399 = new BitSet(new ulong[]{0x10000000UL});
	/// <summary>
	/// 0xA0000020UL sets bits 5, 29 and 31. Inside a group body an IDENT, a '}' or a 'query' may
	/// come next, which are the same three tokens the loop in group tests.
	/// </summary>
	public static readonly BitSet FOLLOW_28_in_group405 = new BitSet(new ulong[]{0xA0000020UL});
	public static readonly BitSet FOLLOW_gtb_in_group414 = new BitSet(new ulong[]{0xA0000020UL});
	public static readonly BitSet FOLLOW_gqry_in_group427 = new BitSet(new ulong[]{0xA0000020UL});
	public static readonly BitSet FOLLOW_29_in_group438 = new BitSet(new ulong[]{0x2UL});
	public static readonly BitSet FOLLOW_35_in_sys461 = new BitSet(new ulong[]{0x20UL});
	public static readonly BitSet FOLLOW_IDENT_in_sys465 = new BitSet(new ulong[]{0x4000000UL});
	/// <summary>
	/// 0xA0C000002UL sets bits 1, 26, 27, 33 and 35: the end of the rule, or any token that starts
	/// another top-level item in sys.
	/// </summary>
	public static readonly BitSet FOLLOW_26_in_sys467 = new BitSet(new ulong[]{0xA0C000002UL});
	public static readonly BitSet FOLLOW_table_in_sys476 = new BitSet(new ulong[]{0xA0C000002UL});
	public static readonly BitSet FOLLOW_group_in_sys485 = new BitSet(new ulong[]{0xA0C000002UL});
	public static readonly BitSet FOLLOW_26_in_sys492 = new BitSet(new ulong[]{0xA0C000002UL});

	#endregion
}
}
