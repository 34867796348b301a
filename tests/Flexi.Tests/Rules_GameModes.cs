using Xunit;

namespace Flexi.Tests
{
    public class Rules_GameModes : GameTest
    {
        // Row i of the rule table is rule i. Setting a hosted game's rule sets the multi mode of its row, the PvP and
        // team flags and the round clock (mode 1 counts down, 2 counts up); a custom host takes the row's custom
        // multi mode. A name outside the table is "UKNOWN"; a rule runs only on a map made for it.
        [Fact]
        public void GameModes_RuleRowSetsMultiModeFlagsAndRoundClock()
        {
            FlexiRuleGameMode.cache_rule_game_modes();
            for (int i = 0; i < FlexiRuleGameMode.modes.Length; i++) Assert.Equal(i, FlexiRuleGameMode.modes[i].id);
            FlexiGameMode.SetGemeStage("test");

            FlexiGameMode.SetMultiplayerGameMode(false, FlexiGameMode.GAME_MODE_TEAM_DEATHMATCH);
            Assert.Equal(FlexiGameMode.MULTI_TEAM_PVP, FlexiGameMode.current_multi_mode);
            Assert.True(FlexiGameMode.is_pvp_mode());
            Assert.True(FlexiGameMode.is_team_base_pvp_mode());
            Assert.False(FlexiGameMode.is_control_point_pvp_mode());
            Assert.Equal(1, GameParams.ROUND_TIME_MODE);
            Assert.Equal(200f, GameParams.MULTI_ROUND_TIME);
            Assert.Equal(100, FlexiGameMode.GetTeamScoreLimit());
            Assert.Equal(FlexiGameMode.GAME_MODE_TEAM_DEATHMATCH, FmStatSharp.current_game_stage.game_mode);

            FlexiGameMode.SetMultiplayerGameMode(true, FlexiGameMode.GAME_MODE_AREA_CONTROL);
            Assert.Equal(FlexiGameMode.MULTI_TEAM_PVP_CUSTOM, FlexiGameMode.current_multi_mode);
            Assert.True(FlexiGameMode.is_control_point_pvp_mode());

            FlexiGameMode.SetMultiplayerGameMode(false, FlexiGameMode.GAME_MODE_INFINI_PVE);
            Assert.Equal(FlexiGameMode.MULTI_PRESET, FlexiGameMode.current_multi_mode);
            Assert.False(FlexiGameMode.is_pvp_mode());
            Assert.False(FlexiGameMode.is_team_score_limit());
            Assert.Equal(2, GameParams.ROUND_TIME_MODE);

            Assert.Equal("TEAM DEATHMATCH", FlexiGameMode.get_multi_gmode_text(FlexiGameMode.GAME_MODE_TEAM_DEATHMATCH));
            Assert.Equal("UKNOWN", FlexiGameMode.get_multi_gmode_text(FlexiRuleGameMode.modes.Length));
            Assert.True(FlexiGameMode.is_multiplay_mode_compatible_map(FlexiGameMode.GAME_MODE_DEATHMATCH, GameStage.GetGameStage("base_ROCK")));
            Assert.False(FlexiGameMode.is_multiplay_mode_compatible_map(FlexiGameMode.GAME_MODE_DEATHMATCH, GameStage.GetGameStage("test")));
            Assert.False(FlexiGameMode.is_multiplay_mode_compatible_map(FlexiGameMode.GAME_MODE_PVE, GameStage.GetGameStage("base_ROCK")));
            Rules_TeamBalance.EndGame();
        }
    }
}
