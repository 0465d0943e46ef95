using System;

namespace MassSHARD.Model
{
    // ABSTRACT SYMBOL Interface
    public interface massType
    {
        // emit the symbol as a string
        String str();
        // get the kira type
        String kiraType();
        // get the sql type
        String sqlType();
    }
}
