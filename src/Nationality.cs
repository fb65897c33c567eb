/// <summary>
/// Team identities: NotDefined, Opponent and User first, then national, domestic and franchise
/// sides; values count up from zero, so inserting shifts every later value.
/// </summary>
public enum Nationality
{
    NotDefined,
    Opponent,
    User,
    Australia,
    New_Zealand,
    South_Africa,
    India,
    England,
    Sri_Lanka,
    Bangladesh,
    West_Indies,
    Pakistan,
    Kochi_Tuskers_Kerala, // IPL
    Zimbabwe ,
    Rajasthan_Royals,// IPL		
    Yorkshire,
    Hampshire,
    Gloucestershire,
    Keniya,
    Durham,
    Gujarat,
    East_Zone,
    Haryana,
    Mumbai_Indians,// ipl
    Chennai_Super_Kings, //ipl
    Maharashtra,
    Delhi_Daredevils,//IPL
    Delhi ,
    Kenya,
    MUMBAI //IPL
};
