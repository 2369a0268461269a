/*
 * Enumerates bond kinds as integer codes 0 to 7; BOND_TOTAL's 8 equals their number.
 */
namespace LanveTec.ChemScript17
{
    public enum BondCode
    {
        BOND_WILD = 0,
        BOND_SINGLE = 1,
        BOND_DOUBLE = 2,
        BOND_TRIPLE = 3,
        BOND_QUADRUPLE = 4,
        BOND_DATIVE = 5,
        BOND_DELOC = 6,
        BOND_FLEX = 7,
        BOND_TOTAL = 8
    }
}
