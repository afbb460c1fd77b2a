// Stand-in for the Hyper-V host and the vCenter (reached through PowerCLI) that the installer drives
// with PowerShell. It reads the PowerShell text the installer sends, runs the command forms the
// installer uses against an inventory (stubs/lab/inventory.json) and keeps the changes in memory:
// new switches and VMs, memory, CPUs, NICs, power state, and the guest's address (asked from the
// appliance stand-in). A command it does not know is an error, as in PowerShell.
'use strict';
const fs = require('fs');
const path = require('path');

let inv = null;             // the inventory, changed by the commands
let sessions = new Map();   // X-Session id -> { vars, env, vi, powercli }
let nextDhcp = 101;         // DHCP pool for started VMs: 127.0.0.101, .102, ...
let nextTask = 1;

async function reset(lab, opts = {}) {
  const file = (opts && opts.inventory) || path.join(lab.dir || __dirname, 'inventory.json');
  inv = JSON.parse(fs.readFileSync(file, 'utf8'));
  if (inv.hyperv) {
    for (const vm of inv.hyperv.vms) {
      vm.services = vm.services || inv.hyperv.integrationServices.map(s => ({ ...s }));
      vm.startedAt = 0;
    }
  }
  if (inv.vcenter) for (const vm of inv.vcenter.vms) vm.startedAt = 0;
  sessions = new Map();
  nextDhcp = 101;
}

// Runs one script for one session; answers { output: [strings], errors: [strings] }.
async function ps(lab, sessionId, script) {
  if (!inv) await reset(lab, {});
  let s = sessionId ? sessions.get(sessionId) : null;
  if (!s) {
    s = { vars: {}, env: { psmodulepath: 'C:\\Windows\\system32\\WindowsPowerShell\\v1.0\\Modules' }, vi: null, powercli: false };
    if (sessionId) sessions.set(sessionId, s);
  }
  const out = { output: [], errors: [] };
  await runStatements(String(script), { s, lab, item: null }, out);
  return out;
}

// ---------------------------------------------------------------------------------------------
// Reading PowerShell text: statements, tokens
// ---------------------------------------------------------------------------------------------
const SQ = "'\u2018\u2019\u201A\u201B";   // PowerShell takes the typographic quotes as ' too

function endSingle(s, i) {
  for (i++; i < s.length; i++) {
    if (SQ.includes(s[i])) { if (SQ.includes(s[i + 1] || 'x')) i++; else return i; }
  }
  throw new Error("The string is missing the terminator: '.");
}

function endDouble(s, i) {
  for (i++; i < s.length; i++) {
    if (s[i] === '`') i++;
    else if (s[i] === '"') { if (s[i + 1] === '"') i++; else return i; }
  }
  throw new Error('The string is missing the terminator: ".');
}

// Index of the bracket that closes the one at s[i], skipping quoted text.
function closing(s, i) {
  let depth = 0;
  for (; i < s.length; i++) {
    const c = s[i];
    if (SQ.includes(c)) i = endSingle(s, i);
    else if (c === '"') i = endDouble(s, i);
    else if ('({['.includes(c)) depth++;
    else if (')}]'.includes(c) && --depth === 0) return i;
  }
  throw new Error("Missing closing ')', '}' or ']' in statement.");
}

// Splits on ';' and line ends outside quotes and brackets; drops # comments.
function splitStatements(text) {
  const parts = [];
  let cur = '';
  for (let i = 0; i < text.length; i++) {
    const c = text[i];
    let j = -1;
    if (SQ.includes(c)) j = endSingle(text, i);
    else if (c === '"') j = endDouble(text, i);
    else if ('({['.includes(c)) j = closing(text, i);
    if (j >= 0) { cur += text.slice(i, j + 1); i = j; continue; }
    if (c === '#' && (i === 0 || /\s/.test(text[i - 1]))) {
      while (i + 1 < text.length && text[i + 1] !== '\n') i++;
    } else if (c === ';' || c === '\n' || c === '\r') {
      if (cur.trim()) parts.push(cur.trim());
      cur = '';
    } else cur += c;
  }
  if (cur.trim()) parts.push(cur.trim());
  return parts;
}

// Token types: str, dstr (raw text of "..."), var, param (-Name, with colon flag), word, member
// (.Name), paren/block/index/sub/arr/hash (raw inner text of (), {}, [], $(), @(), @{}), and
// the punctuation '|', ',', '=', '!'. sp tells whether white space came before the token.
function tokenize(s) {
  const toks = [];
  let i = 0;
  const push = (t, v, start, extra) => toks.push({ t, v, sp: start === 0 || /\s/.test(s[start - 1]), ...extra });
  const bracket = { '(': 'paren', '{': 'block', '[': 'index' };
  while (i < s.length) {
    const c = s[i], st = i;
    let m;
    if (/\s/.test(c)) { i++; continue; }
    if (SQ.includes(c)) {
      const j = endSingle(s, i);
      push('str', s.slice(i + 1, j).replace(/(['\u2018\u2019\u201A\u201B])\1/g, '$1'), st);
      i = j + 1;
    } else if (c === '"') {
      const j = endDouble(s, i);
      push('dstr', s.slice(i + 1, j), st);
      i = j + 1;
    } else if ((c === '$' || c === '@') && (s[i + 1] === '(' || (c === '@' && s[i + 1] === '{'))) {
      const j = closing(s, i + 1);
      push(c === '$' ? 'sub' : (s[i + 1] === '(' ? 'arr' : 'hash'), s.slice(i + 2, j), st);
      i = j + 1;
    } else if (c === '$') {
      if (!(m = /^\$(_|[A-Za-z_]\w*(?::\w+)?)/.exec(s.slice(i)))) throw new Error(`Unexpected token '${s.slice(i)}'.`);
      push('var', m[1], st);
      i += m[0].length;
    } else if (bracket[c]) {
      const j = closing(s, i);
      push(bracket[c], s.slice(i + 1, j), st);
      i = j + 1;
    } else if ('|,=!'.includes(c)) {
      push(c, c, st);
      i++;
    } else if (c === '.' && i > 0 && !/\s/.test(s[i - 1]) && (m = /^\.([A-Za-z_]\w*)/.exec(s.slice(i)))) {
      push('member', m[1], st);
      i += m[0].length;
    } else if ((c === '-' || c === '\u2013') && (m = /^[-\u2013]([A-Za-z]\w*)(:?)/.exec(s.slice(i)))) {
      push('param', m[1], st, { colon: m[2] === ':' });
      i += m[0].length;
    } else {
      m = /^[^\s|,;(){}=]+/.exec(s.slice(i));
      push('word', m[0], st);
      i += m[0].length;
    }
  }
  return toks;
}

// ---------------------------------------------------------------------------------------------
// Running statements, pipelines and expressions
// ---------------------------------------------------------------------------------------------
async function runStatements(text, ctx, out) {
  const results = [];
  let statements;
  try { statements = splitStatements(text); } catch (e) { if (!out) throw e; out.errors.push(e.message); return results; }
  for (const st of statements) {
    try {
      results.push(...await runStatement(st, ctx));
    } catch (e) {
      if (!out) throw e;
      out.errors.push(e.message);   // like PowerShell, the next statement still runs
    }
  }
  if (out) out.output.push(...results.map(toText));
  return results;
}

async function runStatement(st, ctx) {
  // The culture lines PowerShellUtil puts in front of every script.
  if (/^\[Threading\.Thread\]::CurrentThread\.Current(UI)?Culture\s*=\s*'[\w-]+'$/i.test(st)) return [];
  const toks = tokenize(st);
  if (toks[0].t === 'word' && toks[0].v.toLowerCase() === 'if') {
    if (!toks[1] || toks[1].t !== 'paren' || !toks[2] || toks[2].t !== 'block') throw new Error("Missing '(' or '{' after 'if' in if statement.");
    if (truthy(collect(await runStatements(toks[1].v, ctx)))) return runStatements(toks[2].v, ctx);
    if (toks[3] && toks[3].v.toLowerCase() === 'else' && toks[4] && toks[4].t === 'block') return runStatements(toks[4].v, ctx);
    return [];
  }
  if (toks[0].t === 'var' && toks[1] && toks[1].t === '=') {
    const value = collect(await runPipeline(toks.slice(2), ctx));
    const name = toks[0].v.toLowerCase();
    if (name.startsWith('env:')) ctx.s.env[name.slice(4)] = value;
    else ctx.s.vars[name] = value;
    return [];
  }
  return runPipeline(toks, ctx);
}

async function runPipeline(toks, ctx) {
  const segments = [[]];
  for (const t of toks) {
    if (t.t === '|') segments.push([]);
    else segments[segments.length - 1].push(t);
  }
  if (segments.some(seg => seg.length === 0)) throw new Error('An empty pipe element is not allowed.');
  let items = null;
  for (let k = 0; k < segments.length; k++) {
    const seg = segments[k];
    if (k === 0 && !(seg[0].t === 'word' && numberOf(seg[0].v) === null)) {
      const v = await new Parser(seg, ctx).whole();
      items = v === null ? [] : flatten([v]);
    } else {
      items = await runCommand(seg, items, ctx);
    }
  }
  return items;
}

// Runs a script block with $_ set to item; answers its output objects.
async function runBlock(block, item, ctx) {
  return flatten(await runStatements(block.block, { ...ctx, item }));
}

class Parser {
  constructor(toks, ctx) { this.toks = toks; this.ctx = ctx; this.i = 0; }
  peek() { return this.toks[this.i]; }
  end() { return this.i >= this.toks.length; }
  isParam(names) { const t = this.peek(); return t && t.t === 'param' && names.includes(t.v.toLowerCase()); }

  async whole() {
    const v = await this.comma();
    if (!this.end()) throw new Error(`Unexpected token '${this.peek().v}' in expression or statement.`);
    return v;
  }
  async comma() {
    const first = await this.or();
    if (!this.peek() || this.peek().t !== ',') return first;
    const list = [first];
    while (this.peek() && this.peek().t === ',') { this.i++; list.push(await this.or()); }
    return list;
  }
  async or() {
    let v = await this.and();
    while (this.isParam(['or'])) { this.i++; const r = await this.and(); v = truthy(v) || truthy(r); }
    return v;
  }
  async and() {
    let v = await this.compare();
    while (this.isParam(['and'])) { this.i++; const r = await this.compare(); v = truthy(v) && truthy(r); }
    return v;
  }
  async compare() {
    const v = await this.unary();
    if (!this.isParam(['eq', 'ne', 'gt', 'ge', 'lt', 'le', 'like', 'notlike'])) return v;
    const op = this.toks[this.i++].v.toLowerCase();
    return compare(op, v, await this.unary());
  }
  async unary() {
    if (this.isParam(['not']) || (this.peek() && this.peek().t === '!')) { this.i++; return !truthy(await this.unary()); }
    return this.postfix();
  }
  // A value with its .Member, .Method(...) and [index] parts; also one command argument.
  async postfix() {
    let v = await this.primary();
    for (;;) {
      const t = this.peek();
      if (t && t.t === 'member') {
        this.i++;
        const next = this.peek();
        if (next && next.t === 'paren' && !next.sp) {
          this.i++;
          const args = next.v.trim() ? asArray(await new Parser(tokenize(next.v), this.ctx).whole()) : [];
          v = await callMethod(v, t.v, args);
        } else v = member(v, t.v);
      } else if (t && t.t === 'index' && !t.sp) {
        this.i++;
        const k = await new Parser(tokenize(t.v), this.ctx).whole();
        v = Array.isArray(v) ? (v[k] === undefined ? null : v[k]) : (k === 0 ? v : null);
      } else return v;
    }
  }
  async primary() {
    const t = this.toks[this.i++];
    if (!t) throw new Error('You must provide a value expression following the operator.');
    const ctx = this.ctx;
    switch (t.t) {
      case 'str': return t.v;
      case 'dstr': return expand(t.v, ctx);
      case 'var': return getVar(ctx, t.v);
      case 'word': { const n = numberOf(t.v); return n === null ? t.v : n; }
      case 'paren': return collect(await runPipeline(tokenize(t.v), ctx));
      case 'sub': return collect(flatten(await runStatements(t.v, ctx)));
      case 'arr': return flatten(await runStatements(t.v, ctx));
      case 'hash': return parseHash(t.v, ctx);
      case 'block': return { block: t.v };
      default: throw new Error(`Unexpected token '${t.v}' in expression or statement.`);
    }
  }
}

async function parseHash(text, ctx) {
  const h = {};
  for (const entry of splitStatements(text)) {
    const toks = tokenize(entry);
    if (toks.length < 3 || toks[1].t !== '=') throw new Error("Missing '=' operator after key in hash literal.");
    h[String(toks[0].v)] = await new Parser(toks.slice(2), ctx).whole();
  }
  return h;
}

function getVar(ctx, name) {
  const n = name.toLowerCase();
  if (n === '_') return ctx.item;
  if (n === 'true') return true;
  if (n === 'false') return false;
  if (n === 'null') return null;
  if (n.startsWith('env:')) { const v = ctx.s.env[n.slice(4)]; return v === undefined ? null : v; }
  return ctx.s.vars[n] === undefined ? null : ctx.s.vars[n];
}

function expand(raw, ctx) {
  return raw.replace(/`([\s\S])|""|\$(_|[A-Za-z_]\w*(?::\w+)?)/g, (m, esc, name) => {
    if (esc !== undefined) return { n: '\n', r: '\r', t: '\t', 0: '\0' }[esc] || esc;
    if (m === '""') return '"';
    return scalar(getVar(ctx, name));
  });
}

// "4GB" -> 4294967296, "60" -> 60, anything else -> null
function numberOf(word) {
  const m = /^(\d+(?:\.\d+)?)(kb|mb|gb|tb)?$/i.exec(String(word));
  if (!m) return null;
  return Number(m[1]) * Math.pow(1024, m[2] ? ['kb', 'mb', 'gb', 'tb'].indexOf(m[2].toLowerCase()) + 1 : 0);
}

// ---------------------------------------------------------------------------------------------
// Values: objects are plain JS objects; hidden (non-enumerable) keys hold the model object (ref),
// the default display columns (show) and methods.
// ---------------------------------------------------------------------------------------------
function view(props, hidden = {}) {
  for (const k of Object.keys(hidden)) Object.defineProperty(props, k, { value: hidden[k] });
  return props;
}

function asArray(v) { return v === null || v === undefined ? [] : Array.isArray(v) ? v : [v]; }
function flatten(list) { return [].concat(...list.map(x => (Array.isArray(x) ? x : [x]))); }
function collect(items) { return items.length === 0 ? null : items.length === 1 ? items[0] : items; }
function truthy(v) { return Array.isArray(v) ? v.length > 0 : !!v; }

function member(v, name) {
  if (v === null || v === undefined) return null;
  const n = name.toLowerCase();
  if (Array.isArray(v)) {
    if (n === 'count' || n === 'length') return v.length;
    return collect(flatten(v.map(x => member(x, name))).filter(x => x !== null));
  }
  if (typeof v === 'string' && n === 'length') return v.length;
  if (typeof v === 'object') {
    const key = Object.getOwnPropertyNames(v).find(k => k.toLowerCase() === n);
    if (key !== undefined) return v[key];
  }
  return n === 'count' ? 1 : null;
}

async function callMethod(v, name, args) {
  if (v === null || v === undefined) throw new Error('You cannot call a method on a null-valued expression.');
  if (name.toLowerCase() === 'tostring') return toText(v);
  const f = member(v, name);
  if (typeof f !== 'function') throw new Error(`Method invocation failed because the object does not contain a method named '${name}'.`);
  return f(...args);
}

function compare(op, a, b) {
  if (op === 'like' || op === 'notlike') {
    const re = new RegExp('^' + scalar(b).replace(/[.+^${}()|\\]/g, '\\$&').replace(/\*/g, '.*').replace(/\?/g, '.') + '$', 'i');
    return re.test(scalar(a)) === (op === 'like');
  }
  let x = a, y = b;
  if (typeof a === 'number') y = Number(b);
  else if (typeof a === 'boolean') y = truthy(b);
  else { x = scalar(a).toLowerCase(); y = scalar(b).toLowerCase(); }
  switch (op) {
    case 'eq': return x === y;
    case 'ne': return x !== y;
    case 'gt': return x > y;
    case 'ge': return x >= y;
    case 'lt': return x < y;
    default: return x <= y;
  }
}

// How PowerShell shows a value inside a table, a list or @{...}
function scalar(v) {
  if (v === null || v === undefined) return '';
  if (typeof v === 'boolean') return v ? 'True' : 'False';
  if (Array.isArray(v)) return '{' + v.map(scalar).join(', ') + '}';
  if (typeof v === 'object') return toText(v);
  return String(v);
}

// ToString() of one output object
function toText(v) {
  if (v && typeof v === 'object' && !Array.isArray(v)) {
    if (v.block !== undefined && Object.keys(v).length === 1) return v.block;
    return '@{' + Object.keys(v).map(k => k + '=' + scalar(v[k])).join('; ') + '}';
  }
  return scalar(v);
}

function columns(o) { return o.show || Object.keys(o); }

function tableLines(items) {
  const cols = columns(items[0]);
  const rows = items.map(o => cols.map(c => scalar(member(o, c))));
  const width = cols.map((c, k) => Math.max(c.length, ...rows.map(r => r[k].length)));
  const line = r => r.map((x, k) => x.padEnd(width[k])).join(' ').trimEnd();
  return ['', line(cols), line(cols.map(c => '-'.repeat(c.length))), ...rows.map(line), '', ''];
}

function listLines(items) {
  const lines = ['', ''];
  for (const o of items) {
    const cols = columns(o);
    const width = Math.max(...cols.map(c => c.length));
    lines.push(...cols.map(c => c.padEnd(width) + ' : ' + scalar(member(o, c))), '');
  }
  return [...lines, '', ''];
}

// Text lines of a mixed list: objects as a table (a list when they have more than 4 columns).
function formatLines(items, kind) {
  const lines = [];
  let group = [];
  const flush = () => {
    if (!group.length) return;
    const asList = kind === 'list' || (kind !== 'table' && columns(group[0]).length > 4);
    lines.push(...(asList ? listLines(group) : tableLines(group)));
    group = [];
  };
  for (const x of items) {
    if (x !== null && typeof x === 'object' && !Array.isArray(x)) group.push(x);
    else { flush(); lines.push(scalar(x)); }
  }
  flush();
  return lines;
}

// ---------------------------------------------------------------------------------------------
// Commands
// ---------------------------------------------------------------------------------------------
const ALIASES = {
  '%': 'foreach-object', foreach: 'foreach-object', '?': 'where-object', where: 'where-object',
  select: 'select-object', sort: 'sort-object', ft: 'format-table', fl: 'format-list',
};
const COMMON = ['erroraction', 'confirm', 'whatif', 'verbose', 'force'];
const SWITCHES = ['confirm', 'whatif', 'verbose', 'force', 'managementos', 'physical', 'autosize', 'runasync', 'descending'];

function notRecognized(name) {
  return new Error(`The term '${name}' is not recognized as the name of a cmdlet, function, script file, or operable program. ` +
    'Check the spelling of the name, or if a path was included, verify that the path is correct and try again.');
}

// Which command set answers for this session: 'hyperv', 'vmware' (PowerCLI loaded) or 'vi'
// (PowerCLI connected). Get-VM, Set-VM and Start-VM are VMware's once Connect-VIServer ran.
function checkArea(area, ctx, name) {
  if (area === 'hyperv-or-vi') area = ctx.s.vi ? 'vi' : 'hyperv';
  if (area === 'hyperv' && !inv.hyperv) throw notRecognized(name);
  if (area === 'vmware' || area === 'vi') {
    const vc = inv.vcenter;
    if (!vc || vc.powercli === 'none' || (vc.powercli !== 'module' && !ctx.s.powercli)) throw notRecognized(name);
    if (area === 'vi' && !ctx.s.vi) throw new Error('You are not currently connected to any servers. Please connect first using a Connect cmdlet.');
  }
}

function findParam(def, key) {
  const all = [...def.params, ...COMMON];
  if (all.includes(key)) return key;
  const found = all.filter(p => p.startsWith(key));
  return found.length === 1 ? found[0] : null;
}

async function runCommand(seg, input, ctx) {
  const name = seg[0].v;
  const key = ALIASES[name.toLowerCase()] || name.toLowerCase();
  const def = COMMANDS[key];
  if (!def || seg[0].t !== 'word') throw notRecognized(name);
  if (def.area) checkArea(def.area, ctx, name);
  const a = {};
  const positional = [];
  const p = new Parser(seg.slice(1), ctx);
  while (!p.end()) {
    const t = p.peek();
    if (t.t === 'param') {
      p.i++;
      const param = findParam(def, t.v.toLowerCase());
      if (!param) throw new Error(`A parameter cannot be found that matches parameter name '${t.v}'.`);
      if (t.colon) a[param] = await p.postfix();
      else if (SWITCHES.includes(param) || p.end() || p.peek().t === 'param') a[param] = true;
      else a[param] = await argValue(p);
    } else positional.push(await argValue(p));
  }
  positional.forEach((v, k) => {
    const param = (def.pos || [])[k];
    if (!param) throw new Error(`A positional parameter cannot be found that accepts argument '${scalar(v)}'.`);
    a[param] = v;
  });
  try {
    return asArray(await def.run(a, input || [], ctx));
  } catch (e) {
    if (String(a.erroraction).toLowerCase() === 'silentlycontinue') return [];
    throw e;
  }
}

async function argValue(p) {
  const first = await p.postfix();
  if (!p.peek() || p.peek().t !== ',') return first;
  const list = [first];
  while (p.peek() && p.peek().t === ',') { p.i++; list.push(await p.postfix()); }
  return list;
}

function same(a, b) { return String(a).toLowerCase() === String(b).toLowerCase(); }
function hostPath(p) { return String(p).replace(/\\/g, '/'); }
function needed(a, key, cmd) {
  if (a[key] === undefined || a[key] === null || a[key] === '') throw new Error(`${cmd}: cannot bind argument to parameter '${key}' because it is null or missing.`);
  return a[key];
}
function nameOf(v) { return v && typeof v === 'object' ? member(v, 'Name') : v; }

// ----- general PowerShell ---------------------------------------------------------------------
const general = {
  'set-executionpolicy': { params: ['executionpolicy', 'scope'], pos: ['executionpolicy'], run(a, i, ctx) { ctx.s.executionPolicy = a.executionpolicy; return []; } },
  'import-module': {
    params: ['name'], pos: ['name'],
    run(a, i, ctx) {
      const n = String(a.name).toLowerCase();
      if (n === 'hyper-v' && inv.hyperv) return [];
      if (n === 'vmware.vimautomation.core' && inv.vcenter && inv.vcenter.powercli === 'module') { ctx.s.powercli = true; return []; }
      throw new Error(`The specified module '${a.name}' was not loaded because no valid module file was found in any module directory.`);
    },
  },
  'remove-module': {
    params: ['name'], pos: ['name'],
    run(a, i, ctx) {
      if (same(a.name, 'vmware.vimautomation.core') && ctx.s.powercli) { ctx.s.powercli = false; return []; }
      throw new Error('No modules were removed. Verify that the specification of modules to remove is correct and those modules exist in the runspace.');
    },
  },
  'add-pssnapin': {
    params: ['name'], pos: ['name'],
    run(a, i, ctx) {
      if (same(a.name, 'vmware.vimautomation.core') && inv.vcenter && inv.vcenter.powercli === 'snapin') { ctx.s.powercli = true; return []; }
      throw new Error(`The Windows PowerShell snap-in '${a.name}' is not installed on this computer.`);
    },
  },
  'get-service': {
    params: ['name'], pos: ['name'],
    run(a) {
      // The only service the installer asks about is the Azure guest agent (Confirm-AzureVM.ps1).
      if (same(a.name, 'WindowsAzureGuestAgent') && inv.azure) return view({ Status: 'Running', Name: 'WindowsAzureGuestAgent', DisplayName: 'Windows Azure Guest Agent' });
      throw new Error(`Cannot find any service with service name '${a.name}'.`);
    },
  },
  'new-object': {
    params: ['typename', 'property', 'argumentlist'], pos: ['typename'],
    run(a) {
      if (!same(a.typename, 'VMware.Vim.VirtualMachineConfigSpec')) throw new Error(`Cannot find type [${a.typename}]: verify that the assembly containing this type is loaded.`);
      return view({ ...(a.property || {}) }, { kind: 'spec' });
    },
  },
  'foreach-object': {
    params: ['process'], pos: ['process'],
    async run(a, input, ctx) {
      const out = [];
      for (const item of input) out.push(...await runBlock(a.process, item, ctx));
      return out;
    },
  },
  'where-object': {
    params: ['filterscript'], pos: ['filterscript'],
    async run(a, input, ctx) {
      const out = [];
      for (const item of input) if (truthy(collect(await runBlock(a.filterscript, item, ctx)))) out.push(item);
      return out;
    },
  },
  'select-object': {
    params: ['property', 'expandproperty'], pos: ['property'],
    async run(a, input, ctx) {
      if (a.expandproperty) return flatten(input.map(o => asArray(member(o, a.expandproperty))));
      if (!a.property) return input;
      const out = [];
      for (const o of input) {
        const r = {};
        for (const p of asArray(a.property)) {
          if (p && p.block !== undefined) r[p.block.trim()] = collect(await runBlock(p, o, ctx));
          else if (p && typeof p === 'object') {
            const label = member(p, 'N') || member(p, 'Name') || member(p, 'L') || member(p, 'Label');
            const expr = member(p, 'E') || member(p, 'Expression');
            r[label] = expr && expr.block !== undefined ? collect(await runBlock(expr, o, ctx)) : member(o, expr);
          } else {
            const key = o && typeof o === 'object' && Object.keys(o).find(k => same(k, p));
            r[key || p] = member(o, p);
          }
        }
        out.push(r);
      }
      return out;
    },
  },
  'sort-object': {
    params: ['property', 'descending'], pos: ['property'],
    run(a, input) {
      const k = o => (a.property ? member(o, a.property) : o);
      const sorted = [...input].sort((x, y) => {
        const p = k(x), q = k(y);
        return typeof p === 'number' && typeof q === 'number' ? p - q : scalar(p).localeCompare(scalar(q), 'en', { sensitivity: 'base' });
      });
      return a.descending ? sorted.reverse() : sorted;
    },
  },
  'format-table': { params: ['property', 'autosize'], pos: ['property'], run(a, input) { return formatLines(input, 'table'); } },
  'format-list': { params: ['property'], pos: ['property'], run(a, input) { return formatLines(input, 'list'); } },
  'out-string': { params: ['width', 'stream'], run(a, input) { return input.length ? formatLines(input).join('\r\n') + '\r\n' : ''; } },
};

// ----- Hyper-V host ---------------------------------------------------------------------------
function hvVm(name) {
  const vm = inv.hyperv.vms.find(v => same(v.name, name));
  if (!vm) throw new Error(`Hyper-V was unable to find a virtual machine with name "${name}".`);
  return vm;
}

function ipv6Of(ip) { return 'fe80::215:5dff:fe00:' + Number(ip.split('.')[3]).toString(16); }

// The guest's addresses, once its integration services report them (about 1.5 s after start).
function guestAddresses(ctx, vm, running) {
  if (!running || Date.now() - vm.startedAt < 1500) return [];
  const ip = ctx.lab.appliance && ctx.lab.appliance.ipOf ? ctx.lab.appliance.ipOf(vm.name) : '';
  return ip ? [ip, ipv6Of(ip)] : [];
}

function hvVmView(ctx, vm) {
  const adapter = view({ Name: 'Network Adapter', VMName: vm.name, SwitchName: vm.switch, IPAddresses: guestAddresses(ctx, vm, vm.state === 'Running') });
  return view({ Name: vm.name, State: vm.state, CPUUsage: 0, MemoryStartup: vm.memoryBytes, ProcessorCount: vm.processors, NetworkAdapters: [adapter] },
    { ref: vm, show: ['Name', 'State', 'CPUUsage', 'MemoryStartup'] });
}

function hvVmsFrom(a, input, key) {
  const vms = input.filter(o => o && o.ref && o.ref.services).map(o => o.ref);
  return a[key] !== undefined ? vms.concat(asArray(a[key]).map(n => hvVm(nameOf(n)))) : vms;
}

function serviceStatus(vm, svc) {
  if (vm.state !== 'Running' || !svc.enabled) return null;
  return Date.now() - vm.startedAt < 2000 ? 'No Contact' : 'OK';
}

function switchView(sw) {
  const adapter = sw.adapter ? inv.hyperv.adapters.find(n => n.name === sw.adapter) : null;
  return view({ Name: sw.name, SwitchType: sw.type, NetAdapterInterfaceDescription: adapter ? adapter.description : null }, { ref: sw });
}

async function dhcpBoot(ctx, vm) {
  if (!vm.dhcpIp) vm.dhcpIp = '127.0.0.' + nextDhcp++;
  await ctx.lab.appliance.boot(vm.name, vm.dhcpIp);
}

async function hvStart(ctx, vm) {
  const h = inv.hyperv;
  if (vm.state === 'Running') throw new Error(`'${vm.name}' failed to change state. The operation cannot be performed while the object is in its current state.`);
  if (vm.memoryBytes > h.freeMemoryBytes) {
    throw new Error(`'${vm.name}' failed to start. Not enough memory in the system to start the virtual machine ${vm.name} ` +
      `with ram size ${vm.memoryBytes / 1048576} megabytes. Ran out of memory (0x8007000E).`);
  }
  h.freeMemoryBytes -= vm.memoryBytes;
  vm.state = 'Running';
  vm.startedAt = Date.now();
  await dhcpBoot(ctx, vm);
}

const hyperv = {
  'get-vm': {
    area: 'hyperv-or-vi', params: ['name', 'server', 'location'], pos: ['name'],
    run(a, input, ctx) {
      if (ctx.s.vi) return vmwareGetVm(a, ctx);
      return (a.name !== undefined ? asArray(a.name).map(hvVm) : inv.hyperv.vms).map(vm => hvVmView(ctx, vm));
    },
  },
  'new-vm': {
    area: 'hyperv', params: ['name', 'memorystartupbytes', 'vhdpath', 'switchname', 'path', 'generation'], pos: ['name'],
    run(a, input, ctx) {
      const h = inv.hyperv;
      const name = needed(a, 'name', 'New-VM');
      if (h.vms.some(v => same(v.name, name))) throw new Error(`Failed to create a new virtual machine. A virtual machine named '${name}' already exists.`);
      if (a.vhdpath !== undefined && !fs.existsSync(hostPath(a.vhdpath))) {
        throw new Error(`Failed to create a new virtual machine. Failed to add device 'Virtual Hard Disk': the system cannot find the file specified '${a.vhdpath}'. (0x80070002)`);
      }
      if (a.switchname !== undefined && !h.switches.some(s => same(s.name, a.switchname))) {
        throw new Error(`Failed to create a new virtual machine. Hyper-V was unable to find a virtual switch with name "${a.switchname}".`);
      }
      const vm = {
        name, state: 'Off', memoryBytes: a.memorystartupbytes || 1073741824, processors: 1, switch: a.switchname || null,
        vhd: a.vhdpath || null, path: a.path || null, dynamicMemory: false, startedAt: 0,
        services: h.integrationServices.map(s => ({ ...s })),
      };
      h.vms.push(vm);
      return hvVmView(ctx, vm);
    },
  },
  'set-vm': {
    area: 'hyperv-or-vi',
    params: ['name', 'vmname', 'processorcount', 'automaticstartdelay', 'automaticstartaction', 'memorystartupbytes', 'vm', 'memorygb', 'numcpu', 'notes'],
    pos: ['name'],
    run(a, input, ctx) {
      if (ctx.s.vi) return vmwareSetVm(a, ctx);
      for (const vm of hvVmsFrom(a, input, a.name !== undefined ? 'name' : 'vmname')) {
        if (vm.state === 'Running' && (a.memorystartupbytes !== undefined || a.processorcount !== undefined)) {
          throw new Error(`'${vm.name}' failed to modify device settings. The operation cannot be performed while the virtual machine is running.`);
        }
        if (a.memorystartupbytes !== undefined) vm.memoryBytes = a.memorystartupbytes;
        if (a.processorcount !== undefined) vm.processors = a.processorcount;
        if (a.automaticstartaction !== undefined) vm.automaticStartAction = a.automaticstartaction;
        if (a.automaticstartdelay !== undefined) vm.automaticStartDelay = a.automaticstartdelay;
      }
      return [];
    },
  },
  'set-vmmemory': {
    area: 'hyperv', params: ['vmname', 'dynamicmemoryenabled', 'startupbytes'], pos: ['vmname'],
    run(a, input) {
      for (const vm of hvVmsFrom(a, input, 'vmname')) {
        if (a.dynamicmemoryenabled !== undefined) vm.dynamicMemory = truthy(a.dynamicmemoryenabled);
        if (a.startupbytes !== undefined) vm.memoryBytes = a.startupbytes;
      }
      return [];
    },
  },
  'start-vm': {
    area: 'hyperv-or-vi', params: ['name', 'vm'], pos: ['name'],
    async run(a, input, ctx) {
      if (ctx.s.vi) return vmwareStart(a, input, ctx);
      for (const vm of hvVmsFrom(a, input, 'name')) await hvStart(ctx, vm);
      return [];
    },
  },
  'get-vmintegrationservice': {
    area: 'hyperv', params: ['name', 'vmname'], pos: ['name'],
    run(a, input) {
      const out = [];
      for (const vm of hvVmsFrom(a, input, 'vmname')) {
        const list = a.name === undefined ? vm.services : asArray(a.name).map(n => {
          const svc = vm.services.find(s => same(s.name, n));
          if (!svc) throw new Error(`No integration component with the given name '${n}' could be found.`);
          return svc;
        });
        for (const svc of list) {
          out.push(view({ VMName: vm.name, Name: svc.name, Enabled: svc.enabled, PrimaryStatusDescription: serviceStatus(vm, svc) }, { ref: svc }));
        }
      }
      return out;
    },
  },
  'enable-vmintegrationservice': {
    area: 'hyperv', params: ['name', 'vmname'],
    run(a, input) { for (const o of input) if (o && o.ref) o.ref.enabled = true; return []; },
  },
  'get-vmswitch': {
    area: 'hyperv', params: ['name', 'switchtype'], pos: ['name'],
    run(a) {
      return inv.hyperv.switches
        .filter(s => a.name === undefined || same(s.name, a.name))
        .filter(s => a.switchtype === undefined || same(s.type, a.switchtype))
        .map(switchView);
    },
  },
  'new-vmswitch': {
    area: 'hyperv', params: ['name', 'netadaptername', 'switchtype', 'allowmanagementos'], pos: ['name'],
    run(a) {
      const h = inv.hyperv;
      const name = needed(a, 'name', 'New-VMSwitch');
      if (h.switches.some(s => same(s.name, name))) throw new Error(`Failed while creating virtual Ethernet switch. A virtual switch named '${name}' already exists.`);
      const sw = { name, type: a.netadaptername !== undefined ? 'External' : (a.switchtype || 'Private') };
      if (a.netadaptername !== undefined) {
        const nic = h.adapters.find(n => same(n.name, a.netadaptername));
        if (!nic) throw new Error(`No MSFT_NetAdapter objects found with property 'Name' equal to '${a.netadaptername}'.`);
        const used = h.switches.find(s => s.adapter === nic.name);
        if (used) throw new Error(`Failed while creating virtual Ethernet switch. The network adapter '${nic.name}' is already bound to the virtual switch '${used.name}'.`);
        sw.adapter = nic.name;
      }
      h.switches.push(sw);
      return switchView(sw);
    },
  },
  'get-vmnetworkadapter': {
    area: 'hyperv', params: ['managementos', 'name', 'vmname'],
    run(a, input, ctx) {
      if (!a.managementos) return flatten(hvVmsFrom(a, input, 'vmname').map(vm => hvVmView(ctx, vm).NetworkAdapters));
      // One management-OS adapter per external or internal switch; an external one carries the
      // MAC of the physical adapter behind it.
      return inv.hyperv.switches.filter(s => s.type !== 'Private').map((s, k) => {
        const nic = s.adapter ? inv.hyperv.adapters.find(n => n.name === s.adapter) : null;
        const mac = nic ? nic.mac.replace(/-/g, '') : '00155D00FF' + (k + 16).toString(16).toUpperCase();
        return view({ Name: s.name, IsManagementOs: true, SwitchName: s.name, MacAddress: mac });
      });
    },
  },
  'get-netadapter': {
    area: 'hyperv', params: ['name', 'physical'], pos: ['name'],
    run(a) {
      return inv.hyperv.adapters.filter(n => a.name === undefined || same(n.name, a.name)).map(n => view(
        { Name: n.name, InterfaceDescription: n.description, InterfaceIndex: n.ifIndex, Status: 'Up', MacAddress: n.mac },
        { show: ['Name', 'InterfaceDescription', 'InterfaceIndex', 'Status'] }));
    },
  },
  'get-netipaddress': {
    area: 'hyperv', params: ['addressfamily', 'interfaceindex'],
    run() {
      const rows = [[1, 'Loopback Pseudo-Interface 1', '127.0.0.1', 'IPv4'], [1, 'Loopback Pseudo-Interface 1', '::1', 'IPv6']];
      for (const n of inv.hyperv.adapters) {
        rows.push([n.ifIndex, n.name, n.ipv4, 'IPv4'], [n.ifIndex, n.name, ipv6Of(n.ipv4) + '%' + n.ifIndex, 'IPv6']);
      }
      return rows.map(([InterfaceIndex, InterfaceAlias, IPAddress, AddressFamily]) => view({ IPAddress, InterfaceIndex, InterfaceAlias, AddressFamily }));
    },
  },
  'copy-vmfile': {
    area: 'hyperv', params: ['name', 'sourcepath', 'destinationpath', 'filesource', 'createfullpath'], pos: ['name'],
    async run(a, input, ctx) {
      const vm = hvVm(needed(a, 'name', 'Copy-VMFile'));
      if (!same(a.filesource, 'Host')) throw new Error("Cannot bind parameter 'FileSource'. Only 'Host' is supported.");
      if (vm.state !== 'Running') throw new Error(`Failed to initiate copying files to the guest. The virtual machine '${vm.name}' is not running.`);
      const src = hostPath(needed(a, 'sourcepath', 'Copy-VMFile'));
      if (!fs.existsSync(src)) throw new Error(`Failed to initiate copying files to the guest. Cannot find the file '${a.sourcepath}'.`);
      await ctx.lab.appliance.copyFile(vm.name, needed(a, 'destinationpath', 'Copy-VMFile'), path.basename(src), fs.readFileSync(src, 'utf8'));
      return [];
    },
  },
};

// ----- vCenter through PowerCLI ---------------------------------------------------------------
const vc = () => inv.vcenter;
const notFound = (type, name) => new Error(`${type} with name '${name}' was not found using the specified filter(s).`);

function checkServer(a, ctx) {
  if (a.server !== undefined && !same(a.server, ctx.s.vi)) throw new Error(`Could not find any of the servers specified by name: '${a.server}'.`);
}

// Cluster, host and resource pool records, each with the kind of thing it is.
function entities() {
  return [
    ...vc().clusters.map(e => ({ e, kind: 'cluster' })),
    ...vc().hosts.map(e => ({ e, kind: 'host' })),
    ...vc().resourcePools.map(e => ({ e, kind: 'pool' })),
  ];
}
function entity(id) { const x = entities().find(x => x.e.id === id); return x ? x.e : null; }

function parentName(parentId) {
  const e = entity(parentId);
  if (e) return e.name;
  return vc().datacenters.some(d => d.hostFolderId === parentId) ? 'host' : '';
}

// True when id is locId or lies below it (a datacenter holds what hangs below its host folder).
function isUnder(id, locId) {
  const dc = vc().datacenters.find(d => d.id === locId);
  for (let cur = id; cur; cur = entity(cur) ? entity(cur).parentId : null) {
    if (cur === locId || (dc && cur === dc.hostFolderId)) return true;
  }
  return false;
}

function inventoryList(kind, a, typeName, show) {
  let list = entities().filter(x => x.kind === kind).map(x => x.e);
  if (a.location !== undefined) {
    const ids = asArray(a.location).map(l => member(l, 'Id'));
    list = list.filter(e => ids.some(id => isUnder(e.id, id)));
  }
  if (a.name !== undefined) {
    list = list.filter(e => same(e.name, a.name));
    if (!list.length) throw notFound(typeName, a.name);
  }
  return list.map(e => view({ Name: e.name, Id: e.id, Parent: parentName(e.parentId), ParentId: e.parentId }, { ref: e, show }));
}

function vcHost(nameOrView) { return vc().hosts.find(h => same(h.name, nameOf(nameOrView))) || null; }

function portGroupViews(host) {
  const out = [];
  for (const sw of host.switches) {
    const swView = view({ Name: sw.name, Nic: sw.nics });
    for (const pg of sw.portGroups) out.push(view({ Name: pg, VirtualSwitch: swView, VirtualSwitchName: sw.name, VLanId: 0, VMHostId: host.id }, { ref: { host, pg }, show: ['Name', 'VirtualSwitchName', 'VLanId'] }));
  }
  return out;
}

function vcVm(name) {
  const vm = vc().vms.find(v => same(v.name, name));
  if (!vm) throw notFound('VM', name);
  return vm;
}

function vcVmFrom(v) { return v && typeof v === 'object' && v.ref ? v.ref : vcVm(nameOf(v)); }

function vcVmView(ctx, vm) {
  const on = vm.powerState === 'PoweredOn';
  return view({
    Name: vm.name, PowerState: vm.powerState, NumCpu: vm.numCpu, CoresPerSocket: vm.coresPerSocket || 1, MemoryGB: vm.memoryGB,
    Notes: vm.notes || '', VMHost: vm.host, Guest: view({ VmName: vm.name, IPAddress: guestAddresses(ctx, vm, on) }),
  }, {
    ref: vm, show: ['Name', 'PowerState', 'NumCpu', 'MemoryGB'],
    ExtensionData: view({}, {
      ReconfigVM_Task(spec) {
        const cores = member(spec, 'NumCoresPerSocket');
        if (cores !== null) {
          if (vm.numCpu % cores !== 0) throw new Error(`Exception calling "ReconfigVM_Task": The number of virtual CPUs (${vm.numCpu}) is not a multiple of the cores per socket (${cores}).`);
          vm.coresPerSocket = cores;
        }
        return 'Task-task-' + nextTask++;
      },
    }),
  });
}

function vmwareGetVm(a, ctx) {
  checkServer(a, ctx);
  const list = a.name !== undefined ? asArray(a.name).map(vcVm) : vc().vms;
  return list.map(vm => vcVmView(ctx, vm));
}

function vmwareSetVm(a, ctx) {
  const vm = vcVmFrom(needed(a, 'vm', 'Set-VM'));
  if (vm.powerState === 'PoweredOn' && (a.memorygb !== undefined || a.numcpu !== undefined)) {
    throw new Error('The attempted operation cannot be performed in the current state (Powered on).');
  }
  if (a.memorygb !== undefined) vm.memoryGB = Number(a.memorygb);
  if (a.numcpu !== undefined) vm.numCpu = Number(a.numcpu);
  if (a.notes !== undefined) vm.notes = a.notes;
  return vcVmView(ctx, vm);
}

async function vmwareStart(a, input, ctx) {
  const vms = input.filter(o => o && o.ref && o.ref.powerState).map(o => o.ref).concat(asArray(a.vm).map(vcVmFrom));
  const out = [];
  for (const vm of vms) {
    if (vm.powerState === 'PoweredOn') throw new Error('The attempted operation cannot be performed in the current state (Powered on).');
    vm.powerState = 'PoweredOn';
    vm.startedAt = Date.now();
    await dhcpBoot(ctx, vm);
    out.push(vcVmView(ctx, vm));
  }
  return out;
}

const vmware = {
  'get-powercliversion': { area: 'vmware', params: [], run() { return view({ UserFriendlyVersion: vc().powercliVersion }); } },
  'set-powercliconfiguration': {
    area: 'vmware', params: ['invalidcertificateaction', 'scope'],
    run(a, input, ctx) { ctx.s.invalidCertificateAction = a.invalidcertificateaction; return []; },
  },
  'connect-viserver': {
    area: 'vmware', params: ['server', 'user', 'password', 'port', 'protocol'], pos: ['server'],
    run(a, input, ctx) {
      if (!same(a.server, vc().server)) throw new Error(`Could not resolve the requested VC server '${a.server}'.`);
      if (a.user !== vc().user && !same(a.user, vc().user)) throw new Error('Cannot complete login due to an incorrect user name or password. (Authentication Failed)');
      if (a.password !== vc().password) throw new Error('Cannot complete login due to an incorrect user name or password. (Authentication Failed)');
      ctx.s.vi = vc().server;
      return view({ Name: vc().server, Port: 443, User: vc().user });
    },
  },
  'get-datacenter': {
    area: 'vi', params: ['name', 'server'], pos: ['name'],
    run(a, input, ctx) {
      checkServer(a, ctx);
      const list = vc().datacenters.filter(d => a.name === undefined || same(d.name, a.name));
      if (a.name !== undefined && !list.length) throw notFound('Datacenter', a.name);
      return list.map(d => view({ Name: d.name, Id: d.id }, { ref: d, show: ['Name'] }));
    },
  },
  'get-cluster': { area: 'vi', params: ['name', 'location', 'server'], pos: ['name'], run: (a, i, ctx) => (checkServer(a, ctx), inventoryList('cluster', a, 'Cluster', ['Name', 'Id'])) },
  'get-vmhost': { area: 'vi', params: ['name', 'location', 'server'], pos: ['name'], run: (a, i, ctx) => (checkServer(a, ctx), inventoryList('host', a, 'VMHost', ['Name', 'Id', 'Parent'])) },
  'get-resourcepool': { area: 'vi', params: ['name', 'location', 'server'], pos: ['name'], run: (a, i, ctx) => (checkServer(a, ctx), inventoryList('pool', a, 'ResourcePool', ['Name', 'Id', 'Parent'])) },
  'get-datastore': {
    area: 'vi', params: ['name', 'server'], pos: ['name'],
    run(a, input, ctx) {
      checkServer(a, ctx);
      const list = vc().datastores.filter(d => a.name === undefined || same(d.name, a.name));
      if (a.name !== undefined && !list.length) throw notFound('Datastore', a.name);
      return list.map(d => view({ Name: d.name, FreeSpaceGB: d.freeGB, CapacityGB: d.capacityGB }, { ref: d }));
    },
  },
  'get-view': {
    area: 'vi', params: ['viewtype', 'property', 'server', 'filter'],
    run(a, input, ctx) {
      checkServer(a, ctx);
      if (!same(a.viewtype, 'HostSystem')) throw new Error(`Cannot bind parameter 'ViewType': the view type '${a.viewtype}' is not known here.`);
      return vc().hosts.map(h => view({
        Name: h.name,
        Config: view({ Product: view({ FullName: h.product }), Network: view({ Pnic: h.nics.map(d => view({ Device: d })) }) }),
        Hardware: view({ CpuInfo: view({ NumCpuPackages: h.cpu.packages, NumCpuCores: h.cpu.cores, NumCpuThreads: h.cpu.threads }) }),
      }, { show: ['Name'] }));
    },
  },
  'get-virtualportgroup': {
    area: 'vi', params: ['name', 'vmhost', 'server', 'standard'], pos: ['name'],
    run(a, input, ctx) {
      checkServer(a, ctx);
      let hosts = vc().hosts;
      if (a.vmhost !== undefined) hosts = asArray(a.vmhost).map(vcHost).filter(Boolean);
      let list = flatten(hosts.map(portGroupViews));
      if (a.name !== undefined) {
        list = list.filter(pg => same(pg.Name, a.name));
        if (!list.length) throw notFound('VirtualPortGroup', a.name);
      }
      return list;
    },
  },
  'get-virtualswitch': {
    area: 'vi', params: ['name', 'vmhost', 'server', 'standard'], pos: ['name'],
    run(a, input, ctx) {
      checkServer(a, ctx);
      const hosts = a.vmhost !== undefined ? asArray(a.vmhost).map(vcHost).filter(Boolean) : vc().hosts;
      return flatten(hosts.map(h => h.switches.map(sw => view({ Name: sw.name, NumPorts: 128, Mtu: 1500, Nic: sw.nics }, { show: ['Name', 'NumPorts', 'Mtu', 'Nic'] }))))
        .filter(sw => a.name === undefined || same(sw.Name, a.name));
    },
  },
  'import-vapp': {
    area: 'vi', params: ['source', 'name', 'datastore', 'location', 'vmhost', 'diskstorageformat', 'server'],
    run(a, input, ctx) {
      const name = needed(a, 'name', 'Import-VApp');
      const src = hostPath(needed(a, 'source', 'Import-VApp'));
      for (const k of ['vmhost', 'location', 'datastore']) {
        if (k in a && (a[k] === null || a[k] === undefined)) throw new Error(`Cannot validate argument on parameter '${k}'. The argument is null or empty.`);
      }
      const host = vcHost(needed(a, 'vmhost', 'Import-VApp'));
      if (!host) throw notFound('VMHost', nameOf(a.vmhost));
      if (!fs.existsSync(src)) throw new Error(`Could not find file '${a.source}'.`);
      if (vc().vms.some(v => same(v.name, name))) throw new Error(`The specified name '${name}' already exists.`);
      let pool = null;
      if (a.location !== undefined) {
        const loc = asArray(a.location)[0];
        const locId = member(loc, 'Id');
        // The host must belong to the cluster or pool given as location.
        let owner = locId;
        while (owner && !vc().clusters.some(c => c.id === owner) && !vc().hosts.some(h => h.id === owner)) owner = entity(owner) ? entity(owner).parentId : null;
        if (owner !== host.id && owner !== host.parentId) throw new Error(`The VMHost '${host.name}' is not part of the location '${member(loc, 'Name')}'.`);
        if (vc().resourcePools.some(p => p.id === locId)) pool = locId;
      }
      const ds = a.datastore !== undefined ? vc().datastores.find(d => same(d.name, nameOf(asArray(a.datastore)[0]))) : null;
      const vm = {
        name, host: host.name, datastore: ds ? ds.name : null, pool, powerState: 'PoweredOff', numCpu: 2, memoryGB: 4,
        nics: [{ name: 'Network adapter 1', portGroup: 'VM Network' }], startedAt: 0,
      };
      vc().vms.push(vm);
      return vcVmView(ctx, vm);
    },
  },
  'get-networkadapter': {
    area: 'vi', params: ['vm', 'name', 'server'],
    run(a, input, ctx) {
      checkServer(a, ctx);
      const vm = vcVmFrom(needed(a, 'vm', 'Get-NetworkAdapter'));
      return vm.nics.map(nic => view({ Name: nic.name, Type: nic.type || 'Vmxnet3', NetworkName: nic.portGroup, StartConnected: true }, { ref: { vm, nic } }));
    },
  },
  'remove-networkadapter': {
    area: 'vi', params: ['networkadapter'],
    run(a, input) {
      for (const o of input.concat(asArray(a.networkadapter))) {
        if (o && o.ref && o.ref.nic) o.ref.vm.nics = o.ref.vm.nics.filter(n => n !== o.ref.nic);
      }
      return [];
    },
  },
  'new-networkadapter': {
    area: 'vi', params: ['vm', 'type', 'portgroup', 'networkname', 'startconnected', 'server'],
    run(a) {
      const vm = vcVmFrom(needed(a, 'vm', 'New-NetworkAdapter'));
      const pg = asArray(needed(a, 'portgroup', 'New-NetworkAdapter'))[0];
      if (!pg.ref || !same(pg.ref.host.name, vm.host)) throw new Error(`The port group '${nameOf(pg)}' is not available on the host of VM '${vm.name}'.`);
      const nic = { name: 'Network adapter ' + (vm.nics.length + 1), type: a.type || 'Vmxnet3', portGroup: pg.ref.pg };
      vm.nics.push(nic);
      return view({ Name: nic.name, Type: nic.type, NetworkName: nic.portGroup, StartConnected: truthy(a.startconnected) });
    },
  },
  'invoke-vmscript': {
    area: 'vi', params: ['vm', 'scripttext', 'guestuser', 'guestpassword', 'scripttype', 'server'],
    async run(a, input, ctx) {
      const vm = vcVmFrom(needed(a, 'vm', 'Invoke-VMScript'));
      if (vm.powerState !== 'PoweredOn') {
        throw new Error(`The operation for the entity "${vm.name}" failed with the following message: "The attempted operation cannot be performed in the current state (Powered off)."`);
      }
      if (Date.now() - vm.startedAt < 3000) throw new Error('The guest operations agent could not be contacted.');
      return String(await ctx.lab.appliance.runScript(vm.name, needed(a, 'scripttext', 'Invoke-VMScript')));
    },
  },
};

const COMMANDS = { ...general, ...hyperv, ...vmware };

module.exports = { reset, ps };
