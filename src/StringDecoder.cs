// The game's string decoder. By the project's rule the hidden strings stay hidden: every method
// returns its argument as it is written, with no decoding (see DESIGN.md, Strings).
public static class StringDecoder
{
	/// <summary>
	/// Hands back the very reference it was given, with no copy and no allocation, so a null
	/// argument comes back as null, an empty string comes back empty, and the result always equals
	/// the input by both value and reference. Because nothing is parsed or checked, this method
	/// never throws, whatever the content or length of the string.
	/// </summary>
	public static string Decode(string text)
	{
		return text;
	}

	/// <summary>
	/// Behaves the same as Decode: the argument passes through untouched, so a caller may switch
	/// between these two methods without any change in output.
	/// </summary>
	public static string Decode1(string text)
	{
		return text;
	}

	public static string Decode10(string text)
	{
		return text;
	}

	public static string Decode12(string text)
	{
		return text;
	}

	public static string Decode2(string text)
	{
		return text;
	}

	public static string Decode3(string text)
	{
		return text;
	}

	public static string Decode4(string text)
	{
		return text;
	}

	public static string Decode5(string text)
	{
		return text;
	}

	public static string Decode6(string text)
	{
		return text;
	}

	public static string Decode7(string text)
	{
		return text;
	}

	public static string Decode8(string text)
	{
		return text;
	}

	public static string Decode9(string text)
	{
		return text;
	}

	public static string DecodeA(string text)
	{
		return text;
	}

	public static string DecodeAllowedName(string text)
	{
		return text;
	}

	public static string DecodeB(string text)
	{
		return text;
	}

	public static string DecodeBaseGuideAdvance(string text)
	{
		return text;
	}

	public static string DecodeBaseGuideChange(string text)
	{
		return text;
	}

	public static string DecodeBaseGuideChoice(string text)
	{
		return text;
	}

	public static string DecodeBaseGuideClose(string text)
	{
		return text;
	}

	public static string DecodeBaseGuideStart(string text)
	{
		return text;
	}

	public static string DecodeBlockedAction(string text)
	{
		return text;
	}

	public static string DecodeBlockedName(string text)
	{
		return text;
	}

	public static string DecodeBonusSupplies(string text)
	{
		return text;
	}

	public static string DecodeBoostedGoldMessage(string text)
	{
		return text;
	}

	public static string DecodeBuyText(string text)
	{
		return text;
	}

	public static string DecodeC(string text)
	{
		return text;
	}

	public static string DecodeCard(string text)
	{
		return text;
	}

	public static string DecodeClipKey(string text)
	{
		return text;
	}

	public static string DecodeCollection(string text)
	{
		return text;
	}

	public static string DecodeCompleteTaskText(string text)
	{
		return text;
	}

	public static string DecodeCueText(string text)
	{
		return text;
	}

	public static string DecodeD(string text)
	{
		return text;
	}

	public static string DecodeDateSeparator(string text)
	{
		return text;
	}

	public static string DecodeDefaultRegion(string text)
	{
		return text;
	}

	public static string DecodeDialog(string text)
	{
		return text;
	}

	public static string DecodeDiscount(string text)
	{
		return text;
	}

	public static string DecodeEffect(string text)
	{
		return text;
	}

	public static string DecodeEventText(string text)
	{
		return text;
	}

	public static string DecodeFirstBonus(string text)
	{
		return text;
	}

	public static string DecodeFollowUp(string text)
	{
		return text;
	}

	public static string DecodeForfeit(string text)
	{
		return text;
	}

	public static string DecodeFormat(string text)
	{
		return text;
	}

	public static string DecodeFreeEntry(string text)
	{
		return text;
	}

	public static string DecodeGemPurchase(string text)
	{
		return text;
	}

	public static string DecodeGoldMessage(string text)
	{
		return text;
	}

	public static string DecodeGoldPurchase(string text)
	{
		return text;
	}

	public static string DecodeGuideAdvance(string text)
	{
		return text;
	}

	public static string DecodeGuideChange(string text)
	{
		return text;
	}

	public static string DecodeGuideChoice(string text)
	{
		return text;
	}

	public static string DecodeGuideClose(string text)
	{
		return text;
	}

	public static string DecodeGuideStart(string text)
	{
		return text;
	}

	public static string DecodeImageMethod(string text)
	{
		return text;
	}

	public static string DecodeInitText(string text)
	{
		return text;
	}

	public static string DecodeIntro(string text)
	{
		return text;
	}

	public static string DecodeIntroDialog(string text)
	{
		return text;
	}

	public static string DecodeItemInfoText(string text)
	{
		return text;
	}

	public static string DecodeItemText(string text)
	{
		return text;
	}

	public static string DecodeItemsTabText(string text)
	{
		return text;
	}

	public static string DecodeKey(string text)
	{
		return text;
	}

	public static string DecodeLabel(string text)
	{
		return text;
	}

	public static string DecodeLoadKey(string text)
	{
		return text;
	}

	public static string DecodeLoadMethod(string text)
	{
		return text;
	}

	public static string DecodeMainMenu(string text)
	{
		return text;
	}

	public static string DecodeMarker(string text)
	{
		return text;
	}

	public static string DecodeModeData(string text)
	{
		return text;
	}

	public static string DecodeMoreMethod(string text)
	{
		return text;
	}

	public static string DecodeMysteryGift(string text)
	{
		return text;
	}

	public static string DecodeName(string text)
	{
		return text;
	}

	public static string DecodeOption(string text)
	{
		return text;
	}

	public static string DecodeOptionInfoText(string text)
	{
		return text;
	}

	public static string DecodeOptionText(string text)
	{
		return text;
	}

	public static string DecodePieceRemoved(string text)
	{
		return text;
	}

	public static string DecodePlayMethod(string text)
	{
		return text;
	}

	public static string DecodePurchase(string text)
	{
		return text;
	}

	public static string DecodePurchaseDialog(string text)
	{
		return text;
	}

	public static string DecodePurchaseText(string text)
	{
		return text;
	}

	public static string DecodeQqMethod(string text)
	{
		return text;
	}

	public static string DecodeRandomReward(string text)
	{
		return text;
	}

	public static string DecodeRanged(string text)
	{
		return text;
	}

	public static string DecodeRangedMarker(string text)
	{
		return text;
	}

	public static string DecodeRangedSound(string text)
	{
		return text;
	}

	public static string DecodeRank(string text)
	{
		return text;
	}

	public static string DecodeRefresh(string text)
	{
		return text;
	}

	public static string DecodeRefreshTimer(string text)
	{
		return text;
	}

	public static string DecodeReleaseText(string text)
	{
		return text;
	}

	public static string DecodeReplaceText(string text)
	{
		return text;
	}

	public static string DecodeRestrictedName(string text)
	{
		return text;
	}

	public static string DecodeRewardVideo(string text)
	{
		return text;
	}

	public static string DecodeRoundEnd(string text)
	{
		return text;
	}

	public static string DecodeRules(string text)
	{
		return text;
	}

	public static string DecodeSaveKey(string text)
	{
		return text;
	}

	public static string DecodeScore(string text)
	{
		return text;
	}

	public static string DecodeSecondBonus(string text)
	{
		return text;
	}

	public static string DecodeSecondary(string text)
	{
		return text;
	}

	public static string DecodeSecret(string text)
	{
		return text;
	}

	public static string DecodeShare(string text)
	{
		return text;
	}

	public static string DecodeSide(string text)
	{
		return text;
	}

	public static string DecodeSlotPurchase(string text)
	{
		return text;
	}

	public static string DecodeStartHint(string text)
	{
		return text;
	}

	public static string DecodeStatBoost(string text)
	{
		return text;
	}

	public static string DecodeSubtitle(string text)
	{
		return text;
	}

	public static string DecodeSuffix(string text)
	{
		return text;
	}

	public static string DecodeSupplies(string text)
	{
		return text;
	}

	public static string DecodeSupport(string text)
	{
		return text;
	}

	public static string DecodeTag(string text)
	{
		return text;
	}

	public static string DecodeTaskInfoText(string text)
	{
		return text;
	}

	public static string DecodeTaskText(string text)
	{
		return text;
	}

	public static string DecodeText(string text)
	{
		return text;
	}

	public static string DecodeText1Method(string text)
	{
		return text;
	}

	public static string DecodeText2Method(string text)
	{
		return text;
	}

	public static string DecodeThirdBonus(string text)
	{
		return text;
	}

	public static string DecodeTicket(string text)
	{
		return text;
	}

	public static string DecodeTimeMethod(string text)
	{
		return text;
	}

	public static string DecodeTraining(string text)
	{
		return text;
	}

	public static string DecodeUnloadMethod(string text)
	{
		return text;
	}

	public static string DecodeUpgrade(string text)
	{
		return text;
	}

	public static string DecodeUpgradeCostText(string text)
	{
		return text;
	}

	public static string DecodeUpgradeDetailText(string text)
	{
		return text;
	}

	public static string DecodeUseItemText(string text)
	{
		return text;
	}

	public static string DecodeWage(string text)
	{
		return text;
	}

	public static string nbe(string text)
	{
		return text;
	}

	public static string nbf(string text)
	{
		return text;
	}

	public static string nbg(string text)
	{
		return text;
	}

	public static string nbh(string text)
	{
		return text;
	}

	public static string nbj(string text)
	{
		return text;
	}

	public static string nbp(string text)
	{
		return text;
	}

	public static string nbs(string text)
	{
		return text;
	}

	public static string nbu(string text)
	{
		return text;
	}

	public static string nbw(string text)
	{
		return text;
	}

	public static string nca(string text)
	{
		return text;
	}

	public static string ncu(string text)
	{
		return text;
	}

	public static string ncv(string text)
	{
		return text;
	}

	public static string ncw(string text)
	{
		return text;
	}

	public static string ncx(string text)
	{
		return text;
	}

	public static string ncy(string text)
	{
		return text;
	}

	public static string ncz(string text)
	{
		return text;
	}

	public static string ndb(string text)
	{
		return text;
	}

	public static string ndc(string text)
	{
		return text;
	}

	public static string ndd(string text)
	{
		return text;
	}

	public static string nde(string text)
	{
		return text;
	}

	public static string ndf(string text)
	{
		return text;
	}

	public static string ndg(string text)
	{
		return text;
	}

	public static string ndh(string text)
	{
		return text;
	}

	public static string ndi(string text)
	{
		return text;
	}

	public static string ndj(string text)
	{
		return text;
	}

	public static string ndk(string text)
	{
		return text;
	}

	public static string ndl(string text)
	{
		return text;
	}

	public static string ndm(string text)
	{
		return text;
	}

	public static string ndn(string text)
	{
		return text;
	}

	public static string ndo(string text)
	{
		return text;
	}

	public static string ndp(string text)
	{
		return text;
	}

	public static string ndq(string text)
	{
		return text;
	}

	public static string ndr(string text)
	{
		return text;
	}

	public static string nem(string text)
	{
		return text;
	}

	public static string nen(string text)
	{
		return text;
	}

	public static string neo(string text)
	{
		return text;
	}

	public static string nep(string text)
	{
		return text;
	}

	public static string neq(string text)
	{
		return text;
	}

	public static string ner(string text)
	{
		return text;
	}

	public static string nes(string text)
	{
		return text;
	}

	public static string net(string text)
	{
		return text;
	}

	public static string neu(string text)
	{
		return text;
	}

	public static string nev(string text)
	{
		return text;
	}

	public static string nex(string text)
	{
		return text;
	}

	public static string ney(string text)
	{
		return text;
	}

	public static string nez(string text)
	{
		return text;
	}

	public static string nfa(string text)
	{
		return text;
	}

	public static string nfb(string text)
	{
		return text;
	}

	public static string nfc(string text)
	{
		return text;
	}

	public static string nfd(string text)
	{
		return text;
	}

	public static string nfe(string text)
	{
		return text;
	}

	public static string nff(string text)
	{
		return text;
	}

	public static string nfg(string text)
	{
		return text;
	}

	public static string nfh(string text)
	{
		return text;
	}

	public static string nfi(string text)
	{
		return text;
	}

	public static string nfj(string text)
	{
		return text;
	}

	public static string nfk(string text)
	{
		return text;
	}

	public static string nfl(string text)
	{
		return text;
	}

	public static string nfm(string text)
	{
		return text;
	}

	public static string nfn(string text)
	{
		return text;
	}

	public static string nfo(string text)
	{
		return text;
	}

	public static string nfp(string text)
	{
		return text;
	}

	public static string nfq(string text)
	{
		return text;
	}

	public static string nfr(string text)
	{
		return text;
	}

	public static string nfs(string text)
	{
		return text;
	}

	public static string nft(string text)
	{
		return text;
	}

	public static string nfu(string text)
	{
		return text;
	}

	public static string nfv(string text)
	{
		return text;
	}

	public static string nfw(string text)
	{
		return text;
	}

	public static string nfx(string text)
	{
		return text;
	}

	public static string nfy(string text)
	{
		return text;
	}

	public static string nfz(string text)
	{
		return text;
	}

	public static string nga(string text)
	{
		return text;
	}

	public static string ngb(string text)
	{
		return text;
	}

	public static string ngc(string text)
	{
		return text;
	}

	public static string ngd(string text)
	{
		return text;
	}

	public static string nge(string text)
	{
		return text;
	}

	public static string ngf(string text)
	{
		return text;
	}

	public static string ngg(string text)
	{
		return text;
	}

	public static string ngh(string text)
	{
		return text;
	}

	public static string ngj(string text)
	{
		return text;
	}

	public static string ngk(string text)
	{
		return text;
	}

	public static string ngn(string text)
	{
		return text;
	}

	public static string ngo(string text)
	{
		return text;
	}

	public static string ngp(string text)
	{
		return text;
	}

	public static string ngq(string text)
	{
		return text;
	}

	public static string ngr(string text)
	{
		return text;
	}

	public static string ngs(string text)
	{
		return text;
	}

	public static string ngt(string text)
	{
		return text;
	}

	public static string ngu(string text)
	{
		return text;
	}

	public static string ngv(string text)
	{
		return text;
	}

	public static string ngw(string text)
	{
		return text;
	}

	public static string ngx(string text)
	{
		return text;
	}

	public static string ngy(string text)
	{
		return text;
	}

	public static string ngz(string text)
	{
		return text;
	}

	public static string nha(string text)
	{
		return text;
	}

	public static string nhb(string text)
	{
		return text;
	}

	public static string nhz(string text)
	{
		return text;
	}

	public static string nia(string text)
	{
		return text;
	}

	public static string nib(string text)
	{
		return text;
	}

	public static string nic(string text)
	{
		return text;
	}

	public static string nid(string text)
	{
		return text;
	}

	public static string nie(string text)
	{
		return text;
	}

	public static string nif(string text)
	{
		return text;
	}

	public static string nig(string text)
	{
		return text;
	}

	public static string nih(string text)
	{
		return text;
	}

	public static string nii(string text)
	{
		return text;
	}

	public static string nij(string text)
	{
		return text;
	}

	public static string nik(string text)
	{
		return text;
	}

	public static string nil(string text)
	{
		return text;
	}

	public static string nim(string text)
	{
		return text;
	}

	public static string nin(string text)
	{
		return text;
	}

	public static string nio(string text)
	{
		return text;
	}

	public static string nip(string text)
	{
		return text;
	}

	public static string niq(string text)
	{
		return text;
	}

	public static string nir(string text)
	{
		return text;
	}

	public static string nis(string text)
	{
		return text;
	}

	public static string nit(string text)
	{
		return text;
	}

	public static string niu(string text)
	{
		return text;
	}

	public static string niv(string text)
	{
		return text;
	}

	public static string niw(string text)
	{
		return text;
	}

	public static string nix(string text)
	{
		return text;
	}

	public static string niy(string text)
	{
		return text;
	}

	public static string niz(string text)
	{
		return text;
	}

	public static string nja(string text)
	{
		return text;
	}

	public static string njb(string text)
	{
		return text;
	}

	public static string njc(string text)
	{
		return text;
	}

	public static string njd(string text)
	{
		return text;
	}

	public static string nje(string text)
	{
		return text;
	}

	public static string njf(string text)
	{
		return text;
	}

	public static string njg(string text)
	{
		return text;
	}

	public static string njh(string text)
	{
		return text;
	}

	public static string nji(string text)
	{
		return text;
	}

	public static string njj(string text)
	{
		return text;
	}

	public static string njk(string text)
	{
		return text;
	}

	public static string njl(string text)
	{
		return text;
	}

	public static string njm(string text)
	{
		return text;
	}

	public static string njn(string text)
	{
		return text;
	}

	public static string njo(string text)
	{
		return text;
	}

	public static string njp(string text)
	{
		return text;
	}

	public static string njq(string text)
	{
		return text;
	}

	public static string njr(string text)
	{
		return text;
	}

	public static string njs(string text)
	{
		return text;
	}

	public static string njt(string text)
	{
		return text;
	}

	public static string nju(string text)
	{
		return text;
	}

	public static string njv(string text)
	{
		return text;
	}

	public static string njw(string text)
	{
		return text;
	}

	public static string njx(string text)
	{
		return text;
	}

	public static string njy(string text)
	{
		return text;
	}

	public static string njz(string text)
	{
		return text;
	}

	public static string nka(string text)
	{
		return text;
	}

	public static string nkb(string text)
	{
		return text;
	}

	public static string nkc(string text)
	{
		return text;
	}

	public static string nkd(string text)
	{
		return text;
	}

	public static string nke(string text)
	{
		return text;
	}

	public static string nkf(string text)
	{
		return text;
	}

	public static string nkg(string text)
	{
		return text;
	}

	public static string nkh(string text)
	{
		return text;
	}

	public static string nki(string text)
	{
		return text;
	}

	public static string nkj(string text)
	{
		return text;
	}

	public static string nkk(string text)
	{
		return text;
	}

	public static string nkl(string text)
	{
		return text;
	}

	public static string nkm(string text)
	{
		return text;
	}

	public static string nkn(string text)
	{
		return text;
	}

	public static string nmx(string text)
	{
		return text;
	}

	public static string nmy(string text)
	{
		return text;
	}

	public static string nmz(string text)
	{
		return text;
	}

	public static string nna(string text)
	{
		return text;
	}

	public static string nnb(string text)
	{
		return text;
	}

	public static string nnc(string text)
	{
		return text;
	}

	public static string nnd(string text)
	{
		return text;
	}

	public static string nne(string text)
	{
		return text;
	}

	public static string nnf(string text)
	{
		return text;
	}

	public static string nng(string text)
	{
		return text;
	}

	public static string nnh(string text)
	{
		return text;
	}

	public static string nni(string text)
	{
		return text;
	}

	public static string nnk(string text)
	{
		return text;
	}

	public static string nnl(string text)
	{
		return text;
	}

	public static string nnm(string text)
	{
		return text;
	}

	public static string nnn(string text)
	{
		return text;
	}

	public static string nno(string text)
	{
		return text;
	}

	public static string nnp(string text)
	{
		return text;
	}

	public static string nnq(string text)
	{
		return text;
	}

	public static string nnr(string text)
	{
		return text;
	}

	public static string nns(string text)
	{
		return text;
	}

	public static string nnt(string text)
	{
		return text;
	}

	public static string nnu(string text)
	{
		return text;
	}

	public static string nnv(string text)
	{
		return text;
	}

	public static string nnw(string text)
	{
		return text;
	}

	public static string nnx(string text)
	{
		return text;
	}

	public static string nny(string text)
	{
		return text;
	}

	public static string nnz(string text)
	{
		return text;
	}

	public static string noa(string text)
	{
		return text;
	}

	public static string nob(string text)
	{
		return text;
	}

	public static string noc(string text)
	{
		return text;
	}

	public static string nod(string text)
	{
		return text;
	}

	public static string nof(string text)
	{
		return text;
	}

	public static string nog(string text)
	{
		return text;
	}

	public static string noh(string text)
	{
		return text;
	}

	public static string noi(string text)
	{
		return text;
	}

	public static string nok(string text)
	{
		return text;
	}

	public static string nol(string text)
	{
		return text;
	}

	public static string nom(string text)
	{
		return text;
	}

	public static string non(string text)
	{
		return text;
	}

	public static string noo(string text)
	{
		return text;
	}

	public static string nop(string text)
	{
		return text;
	}

	public static string nor(string text)
	{
		return text;
	}

	public static string nos(string text)
	{
		return text;
	}

	/// <summary>
	/// The name needs the @ prefix because not is a contextual keyword in C# patterns. Callers
	/// write StringDecoder.@not(...), and the prefix is not part of the name itself. The body
	/// passes its argument through like the others.
	/// </summary>
	public static string @not(string text)
	{
		return text;
	}

	public static string nou(string text)
	{
		return text;
	}

	public static string now(string text)
	{
		return text;
	}

	public static string npc(string text)
	{
		return text;
	}

	public static string npd(string text)
	{
		return text;
	}

	public static string npe(string text)
	{
		return text;
	}

	public static string npf(string text)
	{
		return text;
	}

	public static string npg(string text)
	{
		return text;
	}

	public static string nph(string text)
	{
		return text;
	}

	public static string npi(string text)
	{
		return text;
	}

	public static string npj(string text)
	{
		return text;
	}

	public static string npk(string text)
	{
		return text;
	}

	public static string npl(string text)
	{
		return text;
	}

	public static string npm(string text)
	{
		return text;
	}

	public static string npn(string text)
	{
		return text;
	}

	public static string npo(string text)
	{
		return text;
	}

	public static string npp(string text)
	{
		return text;
	}

	public static string npq(string text)
	{
		return text;
	}

	public static string npr(string text)
	{
		return text;
	}

	public static string nps(string text)
	{
		return text;
	}

	public static string npt(string text)
	{
		return text;
	}

	public static string npu(string text)
	{
		return text;
	}

	public static string npv(string text)
	{
		return text;
	}

	public static string npw(string text)
	{
		return text;
	}

	public static string npx(string text)
	{
		return text;
	}

	public static string npy(string text)
	{
		return text;
	}

	public static string npz(string text)
	{
		return text;
	}

	public static string nqa(string text)
	{
		return text;
	}

	public static string nqb(string text)
	{
		return text;
	}

	public static string nqc(string text)
	{
		return text;
	}

	public static string nqd(string text)
	{
		return text;
	}

	public static string nqe(string text)
	{
		return text;
	}

	public static string nqf(string text)
	{
		return text;
	}

	public static string nqg(string text)
	{
		return text;
	}

	public static string nqi(string text)
	{
		return text;
	}

	public static string nqj(string text)
	{
		return text;
	}

	public static string nqk(string text)
	{
		return text;
	}

	public static string nql(string text)
	{
		return text;
	}

	public static string nqm(string text)
	{
		return text;
	}

	public static string nqn(string text)
	{
		return text;
	}

	public static string nqo(string text)
	{
		return text;
	}

	public static string nqp(string text)
	{
		return text;
	}

	public static string nqq(string text)
	{
		return text;
	}

	public static string nqr(string text)
	{
		return text;
	}

	public static string nqs(string text)
	{
		return text;
	}

	public static string nqt(string text)
	{
		return text;
	}

	public static string nqu(string text)
	{
		return text;
	}

	public static string nqv(string text)
	{
		return text;
	}

	public static string nqw(string text)
	{
		return text;
	}

	public static string nqx(string text)
	{
		return text;
	}

	public static string nqy(string text)
	{
		return text;
	}

	public static string nqz(string text)
	{
		return text;
	}

	public static string nra(string text)
	{
		return text;
	}

	public static string nrb(string text)
	{
		return text;
	}

	public static string nrc(string text)
	{
		return text;
	}

	public static string nrd(string text)
	{
		return text;
	}

	public static string nre(string text)
	{
		return text;
	}

	public static string nrf(string text)
	{
		return text;
	}

	public static string nrg(string text)
	{
		return text;
	}

	public static string nrh(string text)
	{
		return text;
	}

	public static string nri(string text)
	{
		return text;
	}

	public static string nrk(string text)
	{
		return text;
	}

	public static string nrl(string text)
	{
		return text;
	}

	public static string nrm(string text)
	{
		return text;
	}

	public static string nrn(string text)
	{
		return text;
	}

	public static string nro(string text)
	{
		return text;
	}

	public static string nrp(string text)
	{
		return text;
	}

	public static string nrq(string text)
	{
		return text;
	}

	public static string nrr(string text)
	{
		return text;
	}

	public static string nrs(string text)
	{
		return text;
	}

	public static string nrt(string text)
	{
		return text;
	}

	public static string nru(string text)
	{
		return text;
	}

	public static string nrv(string text)
	{
		return text;
	}

	public static string nrx(string text)
	{
		return text;
	}

	public static string nss(string text)
	{
		return text;
	}

	public static string nst(string text)
	{
		return text;
	}

	public static string nsu(string text)
	{
		return text;
	}

	public static string nsv(string text)
	{
		return text;
	}

	public static string nsw(string text)
	{
		return text;
	}

	public static string nsx(string text)
	{
		return text;
	}

	public static string nsy(string text)
	{
		return text;
	}

	public static string nsz(string text)
	{
		return text;
	}

	public static string nta(string text)
	{
		return text;
	}

	public static string ntb(string text)
	{
		return text;
	}

	public static string ntc(string text)
	{
		return text;
	}

	public static string ntd(string text)
	{
		return text;
	}

	public static string nte(string text)
	{
		return text;
	}

	public static string ntf(string text)
	{
		return text;
	}

	public static string ntg(string text)
	{
		return text;
	}

	public static string nth(string text)
	{
		return text;
	}

	public static string nti(string text)
	{
		return text;
	}

	public static string ntj(string text)
	{
		return text;
	}

	public static string ntk(string text)
	{
		return text;
	}

	public static string ntl(string text)
	{
		return text;
	}

	public static string ntm(string text)
	{
		return text;
	}

	public static string ntn(string text)
	{
		return text;
	}

	public static string nto(string text)
	{
		return text;
	}

	public static string ntp(string text)
	{
		return text;
	}

	public static string ntq(string text)
	{
		return text;
	}

	public static string ntr(string text)
	{
		return text;
	}

	public static string nts(string text)
	{
		return text;
	}

	public static string ntt(string text)
	{
		return text;
	}

	public static string ntu(string text)
	{
		return text;
	}

	public static string ntv(string text)
	{
		return text;
	}

	public static string ntw(string text)
	{
		return text;
	}

	public static string ntx(string text)
	{
		return text;
	}

	public static string nty(string text)
	{
		return text;
	}

	public static string ntz(string text)
	{
		return text;
	}

	public static string nua(string text)
	{
		return text;
	}

	public static string nub(string text)
	{
		return text;
	}

	public static string nuc(string text)
	{
		return text;
	}

	public static string nud(string text)
	{
		return text;
	}

	public static string nue(string text)
	{
		return text;
	}

	public static string nuf(string text)
	{
		return text;
	}

	public static string nug(string text)
	{
		return text;
	}

	public static string nuh(string text)
	{
		return text;
	}

	public static string nui(string text)
	{
		return text;
	}

	public static string nuj(string text)
	{
		return text;
	}

	public static string nuk(string text)
	{
		return text;
	}

	public static string nul(string text)
	{
		return text;
	}

	public static string num(string text)
	{
		return text;
	}

	public static string nun(string text)
	{
		return text;
	}

	public static string nuo(string text)
	{
		return text;
	}

	public static string nup(string text)
	{
		return text;
	}

	public static string nuq(string text)
	{
		return text;
	}

	public static string nur(string text)
	{
		return text;
	}

	public static string nus(string text)
	{
		return text;
	}

	public static string nut(string text)
	{
		return text;
	}

	public static string nuu(string text)
	{
		return text;
	}

	public static string nuv(string text)
	{
		return text;
	}

	public static string nuw(string text)
	{
		return text;
	}

	public static string nux(string text)
	{
		return text;
	}

	public static string nuy(string text)
	{
		return text;
	}

	public static string nuz(string text)
	{
		return text;
	}

	public static string nva(string text)
	{
		return text;
	}

	public static string nvb(string text)
	{
		return text;
	}

	public static string nvc(string text)
	{
		return text;
	}

	public static string nvd(string text)
	{
		return text;
	}

	public static string nve(string text)
	{
		return text;
	}

	public static string nvf(string text)
	{
		return text;
	}

	public static string nvg(string text)
	{
		return text;
	}

	public static string nvh(string text)
	{
		return text;
	}

	public static string nvi(string text)
	{
		return text;
	}

	public static string nvj(string text)
	{
		return text;
	}

	public static string nvk(string text)
	{
		return text;
	}

	public static string nvl(string text)
	{
		return text;
	}

	public static string nvm(string text)
	{
		return text;
	}

	public static string nvn(string text)
	{
		return text;
	}

	public static string nvo(string text)
	{
		return text;
	}

	public static string nvp(string text)
	{
		return text;
	}

	public static string nvq(string text)
	{
		return text;
	}

	public static string nvr(string text)
	{
		return text;
	}

	public static string nvs(string text)
	{
		return text;
	}

	public static string nvt(string text)
	{
		return text;
	}

	public static string nvu(string text)
	{
		return text;
	}

	public static string nvv(string text)
	{
		return text;
	}

	public static string nvw(string text)
	{
		return text;
	}

	public static string nvx(string text)
	{
		return text;
	}

	public static string nvy(string text)
	{
		return text;
	}

	public static string nvz(string text)
	{
		return text;
	}

	public static string nwa(string text)
	{
		return text;
	}

	public static string nwb(string text)
	{
		return text;
	}

	public static string nwc(string text)
	{
		return text;
	}

	public static string nwd(string text)
	{
		return text;
	}

	public static string nwe(string text)
	{
		return text;
	}

	public static string nwf(string text)
	{
		return text;
	}

	public static string nwg(string text)
	{
		return text;
	}

	public static string nwh(string text)
	{
		return text;
	}

	public static string nwi(string text)
	{
		return text;
	}

	public static string nwj(string text)
	{
		return text;
	}

	public static string nwk(string text)
	{
		return text;
	}

	public static string nwl(string text)
	{
		return text;
	}

	public static string nwm(string text)
	{
		return text;
	}

	public static string nwn(string text)
	{
		return text;
	}

	public static string nwo(string text)
	{
		return text;
	}

	public static string nwp(string text)
	{
		return text;
	}

	public static string nwq(string text)
	{
		return text;
	}

	public static string nwr(string text)
	{
		return text;
	}

	public static string nws(string text)
	{
		return text;
	}

	public static string nwt(string text)
	{
		return text;
	}

	public static string nwu(string text)
	{
		return text;
	}

	public static string nwv(string text)
	{
		return text;
	}

	public static string nww(string text)
	{
		return text;
	}

	public static string nwx(string text)
	{
		return text;
	}

	public static string nwy(string text)
	{
		return text;
	}

	public static string nwz(string text)
	{
		return text;
	}

	public static string nxa(string text)
	{
		return text;
	}

	public static string nxb(string text)
	{
		return text;
	}

	public static string nxc(string text)
	{
		return text;
	}

	public static string nxd(string text)
	{
		return text;
	}

	public static string nxe(string text)
	{
		return text;
	}

	public static string nxf(string text)
	{
		return text;
	}

	public static string nxg(string text)
	{
		return text;
	}

	public static string nxh(string text)
	{
		return text;
	}

	public static string nxi(string text)
	{
		return text;
	}

	public static string nxj(string text)
	{
		return text;
	}

	public static string nxk(string text)
	{
		return text;
	}

	public static string nxl(string text)
	{
		return text;
	}

	public static string nxm(string text)
	{
		return text;
	}

	public static string nxn(string text)
	{
		return text;
	}

	public static string nxo(string text)
	{
		return text;
	}

	public static string nxp(string text)
	{
		return text;
	}

	public static string nxq(string text)
	{
		return text;
	}

	public static string nxr(string text)
	{
		return text;
	}

	public static string nxs(string text)
	{
		return text;
	}

	public static string nxt(string text)
	{
		return text;
	}

	public static string nxu(string text)
	{
		return text;
	}

	public static string nxv(string text)
	{
		return text;
	}

	public static string nxw(string text)
	{
		return text;
	}

	public static string nxx(string text)
	{
		return text;
	}

	public static string nxy(string text)
	{
		return text;
	}

	public static string nxz(string text)
	{
		return text;
	}

	public static string nya(string text)
	{
		return text;
	}

	public static string nyb(string text)
	{
		return text;
	}

	public static string nyc(string text)
	{
		return text;
	}

	public static string nyd(string text)
	{
		return text;
	}

	public static string nye(string text)
	{
		return text;
	}

	public static string nyf(string text)
	{
		return text;
	}

	public static string nyg(string text)
	{
		return text;
	}

	public static string nyi(string text)
	{
		return text;
	}

	public static string nyj(string text)
	{
		return text;
	}

	public static string nyk(string text)
	{
		return text;
	}

	public static string nyl(string text)
	{
		return text;
	}

	public static string nym(string text)
	{
		return text;
	}

	public static string nyn(string text)
	{
		return text;
	}

	public static string nyo(string text)
	{
		return text;
	}

	public static string nyp(string text)
	{
		return text;
	}

	public static string nyq(string text)
	{
		return text;
	}

	public static string nyr(string text)
	{
		return text;
	}

	public static string nys(string text)
	{
		return text;
	}

	public static string nyt(string text)
	{
		return text;
	}

	public static string nyu(string text)
	{
		return text;
	}

	public static string nyv(string text)
	{
		return text;
	}

	public static string nyw(string text)
	{
		return text;
	}

	public static string nyx(string text)
	{
		return text;
	}

	public static string nyy(string text)
	{
		return text;
	}

	public static string nyz(string text)
	{
		return text;
	}

	public static string nza(string text)
	{
		return text;
	}

	public static string nzb(string text)
	{
		return text;
	}

	public static string nzc(string text)
	{
		return text;
	}

	public static string nzd(string text)
	{
		return text;
	}

	public static string nze(string text)
	{
		return text;
	}

	public static string nzf(string text)
	{
		return text;
	}

	public static string nzg(string text)
	{
		return text;
	}

	public static string nzh(string text)
	{
		return text;
	}

	public static string nzi(string text)
	{
		return text;
	}

	public static string nzj(string text)
	{
		return text;
	}

	public static string nzk(string text)
	{
		return text;
	}

	public static string nzl(string text)
	{
		return text;
	}

	public static string nzm(string text)
	{
		return text;
	}

	public static string nzn(string text)
	{
		return text;
	}

	public static string nzo(string text)
	{
		return text;
	}

	public static string nzp(string text)
	{
		return text;
	}

	public static string nzq(string text)
	{
		return text;
	}

	public static string nzr(string text)
	{
		return text;
	}

	public static string nzs(string text)
	{
		return text;
	}

	public static string nzt(string text)
	{
		return text;
	}

	public static string nzu(string text)
	{
		return text;
	}

	public static string nzv(string text)
	{
		return text;
	}

	public static string nzw(string text)
	{
		return text;
	}

	public static string nzx(string text)
	{
		return text;
	}

	public static string nzy(string text)
	{
		return text;
	}

	public static string nzz(string text)
	{
		return text;
	}

	public static string oaa(string text)
	{
		return text;
	}

	public static string oab(string text)
	{
		return text;
	}

	public static string oac(string text)
	{
		return text;
	}

	public static string oad(string text)
	{
		return text;
	}

	public static string oae(string text)
	{
		return text;
	}

	public static string oaf(string text)
	{
		return text;
	}

	public static string oag(string text)
	{
		return text;
	}

	public static string oah(string text)
	{
		return text;
	}

	public static string oai(string text)
	{
		return text;
	}

	public static string oaj(string text)
	{
		return text;
	}

	public static string oak(string text)
	{
		return text;
	}

	public static string oam(string text)
	{
		return text;
	}

	public static string oao(string text)
	{
		return text;
	}

	public static string oaq(string text)
	{
		return text;
	}

	public static string oar(string text)
	{
		return text;
	}

	public static string oas(string text)
	{
		return text;
	}

	public static string oau(string text)
	{
		return text;
	}

	public static string oax(string text)
	{
		return text;
	}

	public static string oay(string text)
	{
		return text;
	}

	public static string oaz(string text)
	{
		return text;
	}

	public static string oba(string text)
	{
		return text;
	}

	public static string obc(string text)
	{
		return text;
	}

	public static string obe(string text)
	{
		return text;
	}

	public static string obf(string text)
	{
		return text;
	}

	public static string obg(string text)
	{
		return text;
	}

	public static string obi(string text)
	{
		return text;
	}

	public static string obk(string text)
	{
		return text;
	}

	public static string obm(string text)
	{
		return text;
	}

	public static string obo(string text)
	{
		return text;
	}

	public static string obp(string text)
	{
		return text;
	}

	public static string obq(string text)
	{
		return text;
	}

	public static string obr(string text)
	{
		return text;
	}

	public static string obu(string text)
	{
		return text;
	}

	public static string oby(string text)
	{
		return text;
	}

	public static string obz(string text)
	{
		return text;
	}

	public static string occ(string text)
	{
		return text;
	}

	public static string ocd(string text)
	{
		return text;
	}

	public static string ocf(string text)
	{
		return text;
	}

	public static string och(string text)
	{
		return text;
	}

	public static string oci(string text)
	{
		return text;
	}

	public static string ocl(string text)
	{
		return text;
	}

	public static string ocm(string text)
	{
		return text;
	}

	public static string ocn(string text)
	{
		return text;
	}

	public static string ocp(string text)
	{
		return text;
	}

	public static string ocv(string text)
	{
		return text;
	}

	public static string ocx(string text)
	{
		return text;
	}

	public static string oda(string text)
	{
		return text;
	}

	public static string odb(string text)
	{
		return text;
	}

	public static string odd(string text)
	{
		return text;
	}

	public static string odf(string text)
	{
		return text;
	}

	public static string odg(string text)
	{
		return text;
	}

	public static string odk(string text)
	{
		return text;
	}

	public static string odn(string text)
	{
		return text;
	}

	public static string odo(string text)
	{
		return text;
	}

	public static string odp(string text)
	{
		return text;
	}

	public static string odq(string text)
	{
		return text;
	}

	public static string ods(string text)
	{
		return text;
	}

	public static string odu(string text)
	{
		return text;
	}

	public static string odw(string text)
	{
		return text;
	}

	public static string ody(string text)
	{
		return text;
	}

	public static string oea(string text)
	{
		return text;
	}

	public static string oeb(string text)
	{
		return text;
	}

	public static string oeh(string text)
	{
		return text;
	}

	public static string oek(string text)
	{
		return text;
	}

	public static string oem(string text)
	{
		return text;
	}

	public static string oeo(string text)
	{
		return text;
	}

	public static string oes(string text)
	{
		return text;
	}

	public static string oet(string text)
	{
		return text;
	}

	public static string oeu(string text)
	{
		return text;
	}

	public static string oev(string text)
	{
		return text;
	}

	public static string oew(string text)
	{
		return text;
	}

	public static string oex(string text)
	{
		return text;
	}

	public static string ofa(string text)
	{
		return text;
	}

	public static string ofb(string text)
	{
		return text;
	}

	public static string ofe(string text)
	{
		return text;
	}

	public static string ofg(string text)
	{
		return text;
	}

	public static string ofi(string text)
	{
		return text;
	}

	public static string ofm(string text)
	{
		return text;
	}

	public static string ofn(string text)
	{
		return text;
	}

	public static string ofo(string text)
	{
		return text;
	}

	public static string ofp(string text)
	{
		return text;
	}

	public static string ofr(string text)
	{
		return text;
	}

	public static string oft(string text)
	{
		return text;
	}

	public static string ofw(string text)
	{
		return text;
	}

	public static string ofx(string text)
	{
		return text;
	}

	public static string ofy(string text)
	{
		return text;
	}

	public static string ofz(string text)
	{
		return text;
	}

	public static string oga(string text)
	{
		return text;
	}

	public static string ogd(string text)
	{
		return text;
	}

	public static string ogg(string text)
	{
		return text;
	}

	public static string ogi(string text)
	{
		return text;
	}

	public static string ogj(string text)
	{
		return text;
	}

	public static string ogk(string text)
	{
		return text;
	}

	public static string ogl(string text)
	{
		return text;
	}

	public static string ogm(string text)
	{
		return text;
	}

	public static string ogn(string text)
	{
		return text;
	}

	public static string ogo(string text)
	{
		return text;
	}

	public static string ogp(string text)
	{
		return text;
	}

	public static string ogq(string text)
	{
		return text;
	}

	public static string ogr(string text)
	{
		return text;
	}

	public static string ogs(string text)
	{
		return text;
	}

	public static string ogt(string text)
	{
		return text;
	}

	public static string ogu(string text)
	{
		return text;
	}

	public static string ogv(string text)
	{
		return text;
	}

	public static string ogw(string text)
	{
		return text;
	}

	public static string ogx(string text)
	{
		return text;
	}

	public static string ogy(string text)
	{
		return text;
	}

	public static string ohu(string text)
	{
		return text;
	}

	public static string ohv(string text)
	{
		return text;
	}

	public static string ohw(string text)
	{
		return text;
	}

	public static string ohx(string text)
	{
		return text;
	}

	public static string ohy(string text)
	{
		return text;
	}

	public static string ohz(string text)
	{
		return text;
	}

	public static string oia(string text)
	{
		return text;
	}

	public static string oib(string text)
	{
		return text;
	}

	public static string oic(string text)
	{
		return text;
	}

	public static string oid(string text)
	{
		return text;
	}

	public static string oie(string text)
	{
		return text;
	}

	public static string oif(string text)
	{
		return text;
	}

	public static string oig(string text)
	{
		return text;
	}

	public static string oih(string text)
	{
		return text;
	}

	public static string oii(string text)
	{
		return text;
	}

	public static string oij(string text)
	{
		return text;
	}

	public static string oik(string text)
	{
		return text;
	}

	public static string oil(string text)
	{
		return text;
	}

	public static string oim(string text)
	{
		return text;
	}

	public static string oin(string text)
	{
		return text;
	}

	public static string oio(string text)
	{
		return text;
	}

	public static string oip(string text)
	{
		return text;
	}

	public static string oiq(string text)
	{
		return text;
	}

	public static string oir(string text)
	{
		return text;
	}

	public static string ois(string text)
	{
		return text;
	}

	public static string oit(string text)
	{
		return text;
	}

	public static string oiu(string text)
	{
		return text;
	}

	public static string oiv(string text)
	{
		return text;
	}

	public static string oiw(string text)
	{
		return text;
	}

	public static string oix(string text)
	{
		return text;
	}

	public static string oiy(string text)
	{
		return text;
	}

	public static string oiz(string text)
	{
		return text;
	}

	public static string oja(string text)
	{
		return text;
	}

	public static string ojb(string text)
	{
		return text;
	}

	public static string ojc(string text)
	{
		return text;
	}

	public static string ojd(string text)
	{
		return text;
	}

	public static string oje(string text)
	{
		return text;
	}

	public static string ojf(string text)
	{
		return text;
	}

	public static string ojg(string text)
	{
		return text;
	}

	public static string ojh(string text)
	{
		return text;
	}

	public static string oji(string text)
	{
		return text;
	}

	public static string ojj(string text)
	{
		return text;
	}

	public static string ojk(string text)
	{
		return text;
	}

	public static string ojl(string text)
	{
		return text;
	}

	public static string ojm(string text)
	{
		return text;
	}

	public static string ojn(string text)
	{
		return text;
	}

	public static string ojo(string text)
	{
		return text;
	}

	public static string okg(string text)
	{
		return text;
	}

	public static string okh(string text)
	{
		return text;
	}

	public static string oki(string text)
	{
		return text;
	}

	public static string okj(string text)
	{
		return text;
	}

	public static string okk(string text)
	{
		return text;
	}

	public static string okl(string text)
	{
		return text;
	}

	public static string okm(string text)
	{
		return text;
	}

	public static string okn(string text)
	{
		return text;
	}

	public static string oko(string text)
	{
		return text;
	}

	public static string okp(string text)
	{
		return text;
	}

	public static string olt(string text)
	{
		return text;
	}

	public static string olu(string text)
	{
		return text;
	}

	public static string olv(string text)
	{
		return text;
	}

	public static string olw(string text)
	{
		return text;
	}

	public static string olx(string text)
	{
		return text;
	}

	public static string oly(string text)
	{
		return text;
	}

	public static string olz(string text)
	{
		return text;
	}

	public static string oma(string text)
	{
		return text;
	}

	public static string omb(string text)
	{
		return text;
	}

	public static string omc(string text)
	{
		return text;
	}

	public static string omd(string text)
	{
		return text;
	}

	public static string ome(string text)
	{
		return text;
	}

	public static string omp(string text)
	{
		return text;
	}

	public static string omq(string text)
	{
		return text;
	}

	public static string omr(string text)
	{
		return text;
	}

	public static string oms(string text)
	{
		return text;
	}

	public static string omt(string text)
	{
		return text;
	}

	public static string omu(string text)
	{
		return text;
	}

	public static string omv(string text)
	{
		return text;
	}

	public static string omw(string text)
	{
		return text;
	}

	public static string omx(string text)
	{
		return text;
	}

	public static string omy(string text)
	{
		return text;
	}

	public static string ona(string text)
	{
		return text;
	}

	public static string onb(string text)
	{
		return text;
	}

	public static string onc(string text)
	{
		return text;
	}

	public static string ond(string text)
	{
		return text;
	}

	public static string one(string text)
	{
		return text;
	}

	public static string onf(string text)
	{
		return text;
	}

	public static string ong(string text)
	{
		return text;
	}

	public static string onh(string text)
	{
		return text;
	}

	public static string oni(string text)
	{
		return text;
	}

	public static string onj(string text)
	{
		return text;
	}

	public static string onk(string text)
	{
		return text;
	}

	public static string onl(string text)
	{
		return text;
	}

	public static string onm(string text)
	{
		return text;
	}

	public static string onn(string text)
	{
		return text;
	}

	public static string ono(string text)
	{
		return text;
	}

	public static string onp(string text)
	{
		return text;
	}

	public static string onq(string text)
	{
		return text;
	}

	public static string onr(string text)
	{
		return text;
	}

	public static string ons(string text)
	{
		return text;
	}

	public static string ont(string text)
	{
		return text;
	}

	public static string onu(string text)
	{
		return text;
	}

	public static string onv(string text)
	{
		return text;
	}

	public static string onw(string text)
	{
		return text;
	}

	public static string onx(string text)
	{
		return text;
	}

	public static string ony(string text)
	{
		return text;
	}

	public static string onz(string text)
	{
		return text;
	}

	public static string ooa(string text)
	{
		return text;
	}

	public static string oob(string text)
	{
		return text;
	}

	public static string ooc(string text)
	{
		return text;
	}

	public static string ood(string text)
	{
		return text;
	}

	public static string ooe(string text)
	{
		return text;
	}

	public static string oof(string text)
	{
		return text;
	}

	public static string oog(string text)
	{
		return text;
	}

	public static string ooh(string text)
	{
		return text;
	}

	public static string ooi(string text)
	{
		return text;
	}

	public static string ooj(string text)
	{
		return text;
	}

	public static string ook(string text)
	{
		return text;
	}

	public static string ool(string text)
	{
		return text;
	}

	public static string oom(string text)
	{
		return text;
	}

	public static string oon(string text)
	{
		return text;
	}

	public static string ooq(string text)
	{
		return text;
	}

	public static string oor(string text)
	{
		return text;
	}

	public static string oos(string text)
	{
		return text;
	}

	public static string oot(string text)
	{
		return text;
	}

	public static string oou(string text)
	{
		return text;
	}

	public static string oox(string text)
	{
		return text;
	}

	public static string opb(string text)
	{
		return text;
	}

	public static string opc(string text)
	{
		return text;
	}

	public static string ope(string text)
	{
		return text;
	}

	public static string opf(string text)
	{
		return text;
	}

	public static string opg(string text)
	{
		return text;
	}

	public static string oph(string text)
	{
		return text;
	}

	public static string opi(string text)
	{
		return text;
	}

	public static string opj(string text)
	{
		return text;
	}

	public static string opk(string text)
	{
		return text;
	}

	public static string opl(string text)
	{
		return text;
	}

	public static string opm(string text)
	{
		return text;
	}

	public static string opn(string text)
	{
		return text;
	}

	public static string opo(string text)
	{
		return text;
	}

	public static string opp(string text)
	{
		return text;
	}

	public static string opq(string text)
	{
		return text;
	}

	public static string opr(string text)
	{
		return text;
	}

	public static string ops(string text)
	{
		return text;
	}

	public static string opt(string text)
	{
		return text;
	}

	public static string opu(string text)
	{
		return text;
	}

	public static string opv(string text)
	{
		return text;
	}

	public static string opw(string text)
	{
		return text;
	}

	public static string oqv(string text)
	{
		return text;
	}

	public static string oqw(string text)
	{
		return text;
	}

	public static string oqx(string text)
	{
		return text;
	}

	public static string oqy(string text)
	{
		return text;
	}

	public static string oqz(string text)
	{
		return text;
	}

	public static string ora(string text)
	{
		return text;
	}

	public static string orb(string text)
	{
		return text;
	}

	public static string orc(string text)
	{
		return text;
	}

	public static string ord(string text)
	{
		return text;
	}

	public static string ore(string text)
	{
		return text;
	}

	public static string orf(string text)
	{
		return text;
	}

	public static string org(string text)
	{
		return text;
	}

	public static string orh(string text)
	{
		return text;
	}

	public static string ori(string text)
	{
		return text;
	}

	public static string orj(string text)
	{
		return text;
	}

	public static string ork(string text)
	{
		return text;
	}

	public static string orl(string text)
	{
		return text;
	}

	public static string orm(string text)
	{
		return text;
	}

	public static string orn(string text)
	{
		return text;
	}

	public static string oro(string text)
	{
		return text;
	}

	public static string orp(string text)
	{
		return text;
	}

	public static string orq(string text)
	{
		return text;
	}

	public static string orr(string text)
	{
		return text;
	}

	public static string ors(string text)
	{
		return text;
	}

	public static string ort(string text)
	{
		return text;
	}

	public static string oru(string text)
	{
		return text;
	}

	public static string orv(string text)
	{
		return text;
	}

	public static string orw(string text)
	{
		return text;
	}

	public static string orx(string text)
	{
		return text;
	}

	public static string ory(string text)
	{
		return text;
	}

	public static string orz(string text)
	{
		return text;
	}

	public static string osa(string text)
	{
		return text;
	}

	public static string osb(string text)
	{
		return text;
	}

	public static string osc(string text)
	{
		return text;
	}

	public static string osd(string text)
	{
		return text;
	}

	public static string ose(string text)
	{
		return text;
	}

	public static string osf(string text)
	{
		return text;
	}

	public static string osg(string text)
	{
		return text;
	}

	public static string osi(string text)
	{
		return text;
	}

	public static string osj(string text)
	{
		return text;
	}

	public static string osk(string text)
	{
		return text;
	}

	public static string osl(string text)
	{
		return text;
	}

	public static string osm(string text)
	{
		return text;
	}

	public static string osn(string text)
	{
		return text;
	}

	public static string oso(string text)
	{
		return text;
	}

	public static string osp(string text)
	{
		return text;
	}

	public static string osq(string text)
	{
		return text;
	}

	public static string osr(string text)
	{
		return text;
	}

	public static string ost(string text)
	{
		return text;
	}

	public static string osu(string text)
	{
		return text;
	}

	public static string osv(string text)
	{
		return text;
	}

	public static string osx(string text)
	{
		return text;
	}

	public static string osz(string text)
	{
		return text;
	}

	public static string ota(string text)
	{
		return text;
	}

	public static string otb(string text)
	{
		return text;
	}

	public static string otc(string text)
	{
		return text;
	}

	public static string otd(string text)
	{
		return text;
	}

	public static string ote(string text)
	{
		return text;
	}

	public static string otf(string text)
	{
		return text;
	}

	public static string otg(string text)
	{
		return text;
	}

	public static string oth(string text)
	{
		return text;
	}

	public static string oti(string text)
	{
		return text;
	}

	public static string otj(string text)
	{
		return text;
	}

	public static string otk(string text)
	{
		return text;
	}

	public static string otl(string text)
	{
		return text;
	}

	public static string otm(string text)
	{
		return text;
	}

	public static string otn(string text)
	{
		return text;
	}

	public static string oto(string text)
	{
		return text;
	}

	public static string otp(string text)
	{
		return text;
	}

	public static string our(string text)
	{
		return text;
	}

	public static string ous(string text)
	{
		return text;
	}

	/// <summary>
	/// Here @ is required, since out is a reserved C# keyword and cannot be used as a bare method
	/// name. Reflection and callers still see the name as out, and the method returns its argument
	/// unchanged.
	/// </summary>
	public static string @out(string text)
	{
		return text;
	}

	public static string ouu(string text)
	{
		return text;
	}

	public static string ouv(string text)
	{
		return text;
	}

	public static string ouw(string text)
	{
		return text;
	}

	public static string oux(string text)
	{
		return text;
	}

	public static string ouy(string text)
	{
		return text;
	}

	public static string ouz(string text)
	{
		return text;
	}

	public static string ova(string text)
	{
		return text;
	}

	public static string ovb(string text)
	{
		return text;
	}

	public static string ovc(string text)
	{
		return text;
	}

	public static string ovd(string text)
	{
		return text;
	}

	public static string ove(string text)
	{
		return text;
	}

	public static string ovf(string text)
	{
		return text;
	}

	public static string ovg(string text)
	{
		return text;
	}

	public static string ovh(string text)
	{
		return text;
	}

	public static string ovi(string text)
	{
		return text;
	}

	public static string ovj(string text)
	{
		return text;
	}

	public static string ovk(string text)
	{
		return text;
	}

	public static string ovl(string text)
	{
		return text;
	}

	public static string ovm(string text)
	{
		return text;
	}

	public static string ovn(string text)
	{
		return text;
	}

	public static string ovo(string text)
	{
		return text;
	}

	public static string ovp(string text)
	{
		return text;
	}

	public static string ovq(string text)
	{
		return text;
	}

	public static string ovr(string text)
	{
		return text;
	}

	public static string ovs(string text)
	{
		return text;
	}

	public static string ovt(string text)
	{
		return text;
	}

	public static string ovu(string text)
	{
		return text;
	}

	public static string ovv(string text)
	{
		return text;
	}

	public static string ovw(string text)
	{
		return text;
	}

	public static string ovx(string text)
	{
		return text;
	}

	public static string ovy(string text)
	{
		return text;
	}

	public static string ovz(string text)
	{
		return text;
	}

	public static string owa(string text)
	{
		return text;
	}

	public static string owb(string text)
	{
		return text;
	}

	public static string owc(string text)
	{
		return text;
	}

	public static string owd(string text)
	{
		return text;
	}

	public static string owe(string text)
	{
		return text;
	}

	public static string owf(string text)
	{
		return text;
	}

	public static string owg(string text)
	{
		return text;
	}

	public static string owh(string text)
	{
		return text;
	}

	public static string owi(string text)
	{
		return text;
	}

	public static string owj(string text)
	{
		return text;
	}

	public static string owk(string text)
	{
		return text;
	}

	public static string owl(string text)
	{
		return text;
	}

	public static string owm(string text)
	{
		return text;
	}

	public static string own(string text)
	{
		return text;
	}

	public static string owo(string text)
	{
		return text;
	}

	public static string owp(string text)
	{
		return text;
	}

	public static string owq(string text)
	{
		return text;
	}

	public static string owr(string text)
	{
		return text;
	}

	public static string ows(string text)
	{
		return text;
	}

	public static string owt(string text)
	{
		return text;
	}

	public static string owu(string text)
	{
		return text;
	}

	public static string owv(string text)
	{
		return text;
	}

	public static string oww(string text)
	{
		return text;
	}

	public static string owx(string text)
	{
		return text;
	}

	public static string owy(string text)
	{
		return text;
	}

	public static string owz(string text)
	{
		return text;
	}

	public static string oxa(string text)
	{
		return text;
	}

	public static string oxb(string text)
	{
		return text;
	}

	public static string oxc(string text)
	{
		return text;
	}

	public static string oxd(string text)
	{
		return text;
	}

	public static string oxe(string text)
	{
		return text;
	}

	public static string oxf(string text)
	{
		return text;
	}

	public static string oxj(string text)
	{
		return text;
	}

	public static string oxl(string text)
	{
		return text;
	}

	public static string oxm(string text)
	{
		return text;
	}

	public static string oxn(string text)
	{
		return text;
	}

	public static string oxs(string text)
	{
		return text;
	}

	public static string oxv(string text)
	{
		return text;
	}

	public static string oxw(string text)
	{
		return text;
	}

	public static string oxx(string text)
	{
		return text;
	}

	public static string oxz(string text)
	{
		return text;
	}

	public static string oyb(string text)
	{
		return text;
	}

	public static string oyc(string text)
	{
		return text;
	}

	public static string oyd(string text)
	{
		return text;
	}

	public static string oye(string text)
	{
		return text;
	}

	public static string oyf(string text)
	{
		return text;
	}

	public static string oyg(string text)
	{
		return text;
	}

	public static string oyh(string text)
	{
		return text;
	}

	public static string oyi(string text)
	{
		return text;
	}

	public static string oyj(string text)
	{
		return text;
	}

	public static string oyk(string text)
	{
		return text;
	}

	public static string oyl(string text)
	{
		return text;
	}

	public static string oym(string text)
	{
		return text;
	}

	public static string oyn(string text)
	{
		return text;
	}

	public static string oyo(string text)
	{
		return text;
	}

	public static string oyp(string text)
	{
		return text;
	}

	public static string oyq(string text)
	{
		return text;
	}

	public static string oyr(string text)
	{
		return text;
	}

	public static string oys(string text)
	{
		return text;
	}

	public static string oyt(string text)
	{
		return text;
	}

	public static string oyu(string text)
	{
		return text;
	}

	public static string oyv(string text)
	{
		return text;
	}

	public static string oyw(string text)
	{
		return text;
	}

	public static string oyx(string text)
	{
		return text;
	}

	public static string oyy(string text)
	{
		return text;
	}

	public static string oyz(string text)
	{
		return text;
	}

	public static string ozs(string text)
	{
		return text;
	}

	public static string ozt(string text)
	{
		return text;
	}

	public static string ozu(string text)
	{
		return text;
	}

	public static string ozv(string text)
	{
		return text;
	}

	public static string ozw(string text)
	{
		return text;
	}

	public static string ozx(string text)
	{
		return text;
	}

	public static string ozy(string text)
	{
		return text;
	}

	public static string ozz(string text)
	{
		return text;
	}

	public static string paa(string text)
	{
		return text;
	}

	public static string pab(string text)
	{
		return text;
	}

	public static string pac(string text)
	{
		return text;
	}

	public static string pad(string text)
	{
		return text;
	}

	public static string pae(string text)
	{
		return text;
	}

	public static string paf(string text)
	{
		return text;
	}

	public static string pag(string text)
	{
		return text;
	}

	public static string pah(string text)
	{
		return text;
	}

	public static string pai(string text)
	{
		return text;
	}

	public static string paj(string text)
	{
		return text;
	}

	public static string pak(string text)
	{
		return text;
	}

	public static string pam(string text)
	{
		return text;
	}

	public static string pan(string text)
	{
		return text;
	}

	public static string pao(string text)
	{
		return text;
	}

	public static string pap(string text)
	{
		return text;
	}

	public static string paq(string text)
	{
		return text;
	}

	public static string par(string text)
	{
		return text;
	}

	public static string pas(string text)
	{
		return text;
	}

	public static string pat(string text)
	{
		return text;
	}

	public static string pau(string text)
	{
		return text;
	}

	public static string pav(string text)
	{
		return text;
	}

	public static string paw(string text)
	{
		return text;
	}

	public static string pax(string text)
	{
		return text;
	}

	public static string pay(string text)
	{
		return text;
	}

	public static string paz(string text)
	{
		return text;
	}

	public static string pba(string text)
	{
		return text;
	}

	public static string pbb(string text)
	{
		return text;
	}

	public static string pbc(string text)
	{
		return text;
	}

	public static string pbd(string text)
	{
		return text;
	}

	public static string pbe(string text)
	{
		return text;
	}

	public static string pbf(string text)
	{
		return text;
	}

	public static string pbg(string text)
	{
		return text;
	}

	public static string pbh(string text)
	{
		return text;
	}

	public static string pbi(string text)
	{
		return text;
	}

	public static string pbj(string text)
	{
		return text;
	}

	public static string pbk(string text)
	{
		return text;
	}

	public static string pbl(string text)
	{
		return text;
	}

	public static string pbm(string text)
	{
		return text;
	}

	public static string pbn(string text)
	{
		return text;
	}

	public static string pbo(string text)
	{
		return text;
	}

	public static string pbp(string text)
	{
		return text;
	}

	public static string pbq(string text)
	{
		return text;
	}

	public static string pbr(string text)
	{
		return text;
	}

	public static string pbs(string text)
	{
		return text;
	}

	public static string pbt(string text)
	{
		return text;
	}

	public static string pbu(string text)
	{
		return text;
	}

	public static string pbv(string text)
	{
		return text;
	}

	public static string pbw(string text)
	{
		return text;
	}

	public static string pbx(string text)
	{
		return text;
	}

	public static string pby(string text)
	{
		return text;
	}

	public static string pbz(string text)
	{
		return text;
	}

	public static string pdl(string text)
	{
		return text;
	}

	public static string pdm(string text)
	{
		return text;
	}

	public static string pdn(string text)
	{
		return text;
	}

	public static string pdo(string text)
	{
		return text;
	}

	public static string pdp(string text)
	{
		return text;
	}

	public static string pdq(string text)
	{
		return text;
	}

	public static string pdr(string text)
	{
		return text;
	}

	public static string pds(string text)
	{
		return text;
	}

	public static string pdu(string text)
	{
		return text;
	}

	public static string pdv(string text)
	{
		return text;
	}

	public static string pdy(string text)
	{
		return text;
	}

	public static string pij(string text)
	{
		return text;
	}

	/// <summary>
	/// The last member of the class. Like every method shown here, it returns its parameter
	/// directly, so null, empty and non-empty input all come back exactly as passed in.
	/// </summary>
	public static string pik(string text)
	{
		return text;
	}
}
