/*
 * The answer to Game/GameParameter: the game's parameters, such as its GameVersion entry.
 */
using System.Collections.Generic;

namespace Communication
{
    public class GameParameterResponse : ResponseBase
    {
        public List<GameParameter> List { get; set; }
    }
}
