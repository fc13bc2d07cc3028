/*
 * Serializable amount in three currencies. Add returns a new summed Money and leaves both operands
 * unchanged. More compares two amounts by weighting real above special above ingame.
 */
using System;

[Serializable]
public class Money {
	public int ingame;
	public int real;
	public int special;

	public Money() {
	}

	public Money Add(Money money) {
		return new Money { 
			ingame=this.ingame+money.ingame,
			real=this.real+money.real,
			special=this.special+money.special
		};
	}

	public bool More(Money money) {
		// Weights: one special counts as 1,000,000 ingame and one real as 1e11, so 1 special beats
		// 999,999 ingame.
		const double MULT_SPECIAL = 1000*1000;
		const double MULT_REAL = 1e11;
		double us = real*MULT_REAL+special*MULT_SPECIAL+ingame;
		double vs = money.real*MULT_REAL+money.special*MULT_SPECIAL+money.ingame;
		if (us>vs) return true;
		return false;
	}

	public String ToString() {
		return "Money[ ingame="+ingame+" real="+real+" special="+special+"]";
	}
}
