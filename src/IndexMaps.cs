/*
 * Nine static string-to-int dictionaries shared across the whole program. None is created here, so
 * each stays null until some code assigns it.
 */
using System.Collections.Generic;

class IndexMaps
{
    static internal Dictionary<string, int> Map1;
    static internal Dictionary<string, int> Map2;
    static internal Dictionary<string, int> Map3;

    static internal Dictionary<string, int> Map4;
    static internal Dictionary<string, int> Map5;
    static internal Dictionary<string, int> Map6;
    static internal Dictionary<string, int> Map7;
    static internal Dictionary<string, int> Map8;
    static internal Dictionary<string, int> Map9;
}
