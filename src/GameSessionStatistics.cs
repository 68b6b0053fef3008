/*
 * Running totals for a game session: kills, deaths, damage dealt and taken (as longs), alloys and
 * biomass collected, and the quest start time.
 */
using System;
using ExitGames.Client.Photon;

public class GameSessionStatistics
{
    public int TotalEnemiesKilled;
    public int PlayerDeaths;
    public long TotalDamageInflicted;
    public long TotalShipDamageTaken;
    public int TotalAlloysCollected;
    public int TotalBiomassCollected;
    public DateTime QuestStartTime;
}
