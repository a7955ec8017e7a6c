/*
 * Groups shared enums for enemy behaviour and kinds, organs, an enemy state set and named tag
 * points; declarations only, with no logic.
 */
using UnityEngine;

public enum EnemyBehaviorType {Wait, Patrol}
public enum EnemyType {Onipham, goose, minotaur, worm, Cerbere}
public enum Organs {shotgunHand, claws, sniperHand, mitrailletteHand, healthBoost, speedBoost, damageBoost}
public enum State {WAIT, PATROLLING, PURSUIT, RESET, ATTACK, GETHIT, DIE, DETECT}
public enum TagPointNames {infrontofhouse, insidehouse, supermarketgrocerystore, infrontofgrocerystore, supermarketikea, infrontofIkea, supermarketgasstation, infrontofgasstation}
