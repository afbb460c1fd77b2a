// Stand-in for the Inspector 2 appliance VM (a Linux device): an SSH server (npm ssh2) on port 22 of
// the address the appliance has, plus the guest side of Invoke-VMScript and Copy-VMFile. Each
// appliance's root file system is the folder lab.stateDir/appliances/<name>/ ("/opt/nda/x" is
// <folder>/opt/nda/x); the commands the installer sends are run by a small shell interpreter below
// on that folder, never by a real shell, and never on the machine's own /opt, /etc or host name.
// Behaviour of the device:
//   - the service ndasd runs (ps) once /opt/nda/main.cfg exists;
//   - /opt/nda/updatenow is taken away ~3 s after it appears (the update);
//   - change-network-settings writes /opt/nda/network.cfg, `netplan apply` moves to that address;
//   - a changeNetworkSettings.txt copied into /opt/nda/tmp is applied after ~1 s (moves address).
// Addresses are loopback only (127.0.0.0/8).
'use strict';
const fs = require('fs');
const net = require('net');
const path = require('path');
const { execFileSync } = require('child_process');
const ssh2 = require('ssh2');

const PASSWORDS = new Set(['SSH_PASSWORD_PLACEHOLDER', 'GUEST_ROOT_PASSWORD']);
const SCRIPTS = '/opt/nda/scripts/';

let lab = null;
let hostKey = null;
const appliances = new Map(); // name -> { name, dir, ip, server, clients:Set, timers:Set }

// ---------- the appliance's files ----------

function guestPath(p) {
  return path.posix.resolve('/root', p);
}
function hostPath(app, p) {
  return path.join(app.dir, guestPath(p));
}
function exists(app, p) {
  return fs.existsSync(hostPath(app, p));
}
function readFile(app, p) {
  return fs.readFileSync(hostPath(app, p), 'utf8');
}
function writeFile(app, p, content, append) {
  const file = hostPath(app, p);
  if (!fs.existsSync(path.dirname(file))) throw new Error('cannot create ' + guestPath(p) + ': Directory nonexistent');
  if (append) fs.appendFileSync(file, content); else fs.writeFileSync(file, content);
  written(app, guestPath(p));
}
function removeFile(app, p) {
  fs.rmSync(hostPath(app, p), { force: true });
}

// key=value lines (changeNetworkSettings.txt, network.cfg) -> object
function parseCfg(text) {
  const cfg = {};
  for (const line of text.split(/\r?\n/)) {
    const i = line.indexOf('=');
    if (i > 0) cfg[line.slice(0, i).trim()] = line.slice(i + 1).trim();
  }
  return cfg;
}

function later(app, ms, fn) {
  const t = setTimeout(() => {
    app.timers.delete(t);
    Promise.resolve().then(fn).catch(e => console.error('appliance ' + app.name + ': ' + e.message));
  }, ms);
  app.timers.add(t);
}

// What the appliance does by itself when a file appears.
function written(app, p) {
  if (p === '/opt/nda/updatenow') {
    later(app, 3000, () => removeFile(app, p));
  } else if (p === '/opt/nda/tmp/changeNetworkSettings.txt') {
    later(app, 1000, async () => {
      if (!exists(app, p)) return;
      const cfg = parseCfg(readFile(app, p));
      removeFile(app, p);
      writeFile(app, '/opt/nda/network.cfg', Object.entries(cfg).map(([k, v]) => k + '=' + v + '\n').join(''));
      if (cfg.dhcp === 'false' && cfg.ip) await move(app, cfg.ip);
    });
  }
}

// ---------- the programs ----------

function ok(out) { return { out: out || '', err: '', code: 0 }; }
function fail(err, code) { return { out: '', err: err + '\n', code: code || 1 }; }

// --name value pairs -> object
function options(args) {
  const o = {};
  for (let i = 0; i < args.length; i++) {
    if (args[i].startsWith('--')) o[args[i].slice(2)] = i + 1 < args.length && !args[i + 1].startsWith('--') ? args[++i] : '';
  }
  return o;
}

const isIPv4 = ip => net.isIPv4(ip || '');

const PROGRAMS = {
  echo: (app, args) => ok(args.join(' ') + '\n'),

  ls: (app, args) => {
    let out = '', err = '', code = 0;
    for (const a of args.filter(x => !x.startsWith('-'))) {
      if (!exists(app, a)) { err += "ls: cannot access '" + a + "': No such file or directory\n"; code = 2; continue; }
      const file = hostPath(app, a);
      out += fs.statSync(file).isDirectory() ? fs.readdirSync(file).sort().map(n => n + '\n').join('') : a + '\n';
    }
    return { out, err, code };
  },

  wc: (app, args, input) => {
    if (args[0] !== '-l') return fail('wc: only -l is known here');
    return ok((input.match(/\n/g) || []).length + '\n');
  },

  grep: (app, args, input) => {
    const invert = args[0] === '-v';
    const pattern = invert ? args[1] : args[0];
    if (pattern === undefined) return fail('Usage: grep [-v] PATTERN', 2);
    const lines = input.split('\n').slice(0, -1).filter(l => l.includes(pattern) !== invert);
    return { out: lines.map(l => l + '\n').join(''), err: '', code: lines.length ? 0 : 1 };
  },

  // The process table: the system, the appliance service once configured, and this pipeline.
  ps: (app, args, input, pipeline) => {
    const procs = ['/sbin/init', '/usr/sbin/sshd -D'];
    if (exists(app, '/opt/nda/main.cfg')) procs.push('/opt/nda/ndasd');
    procs.push(...pipeline);
    return ok('UID          PID    PPID  C STIME TTY          TIME CMD\n' +
      procs.map((cmd, i) => 'root    ' + String(i + 1).padStart(8) + '       1  0 00:00 ?        00:00:00 ' + cmd + '\n').join(''));
  },

  hostname: (app, args) => {
    if (!args.length) return ok(readFile(app, '/proc/sys/kernel/hostname'));
    if (!/^[A-Za-z0-9][A-Za-z0-9.-]{0,62}$/.test(args[0])) return fail('hostname: the specified hostname is invalid');
    writeFile(app, '/proc/sys/kernel/hostname', args[0] + '\n');
    return ok();
  },

  [SCRIPTS + 'change-proxy-settings']: (app, args) => {
    const o = options(args);
    if (o['use-proxy'] !== 'on' && o['use-proxy'] !== 'off') return fail('usage: change-proxy-settings --use-proxy on|off [--host H --port P [--user U] [--pwd W]]');
    if (o['use-proxy'] === 'on' && (!o.host || !/^\d+$/.test(o.port || ''))) return fail('change-proxy-settings: --host and a numeric --port are needed');
    const keys = o['use-proxy'] === 'on' ? ['use-proxy', 'host', 'port', 'user', 'pwd'] : ['use-proxy'];
    writeFile(app, '/opt/nda/proxy.cfg', keys.map(k => k + '=' + (o[k] || '') + '\n').join(''));
    return ok('Proxy settings saved.\n');
  },

  [SCRIPTS + 'change-network-settings']: (app, args) => {
    const o = options(args);
    if (!isIPv4(o.ip) || !o.netmask || !isIPv4(o.gateway) || !isIPv4(o.dns1) || (o.dns2 !== undefined && !isIPv4(o.dns2))) {
      return fail('usage: change-network-settings --ip A --netmask M --gateway G --dns1 D [--dns2 E]');
    }
    let cfg = 'dhcp=false\nip=' + o.ip + '\nnetmask=' + o.netmask + '\ngw=' + o.gateway + '\ndns1=' + o.dns1 + '\n';
    if (o.dns2) cfg += 'dns2=' + o.dns2 + '\n';
    writeFile(app, '/opt/nda/network.cfg', cfg);
    return ok('Using static address ' + o.ip + '/' + o.netmask + ', gateway ' + o.gateway + ', DNS ' + [o.dns1, o.dns2].filter(Boolean).join(', ') + '\n' +
      'Run "netplan apply" to use it.\n');
  },

  '/usr/sbin/netplan': async (app, args) => {
    if (args[0] !== 'apply') return fail('netplan: only "apply" is known here');
    if (!exists(app, '/opt/nda/network.cfg')) return ok();
    const cfg = parseCfg(readFile(app, '/opt/nda/network.cfg'));
    if (cfg.dhcp === 'false' && cfg.ip) {
      try { await move(app, cfg.ip); } catch (e) { return fail('netplan: ' + e.message); }
    }
    return ok();
  },
};

// ---------- the shell ----------

// Words and the operators ; | > >> (and newline as ;), with sh quoting: '...', "...", backslash.
function tokenize(text) {
  const tokens = [];
  let word = null, i = 0;
  const flush = () => { if (word !== null) tokens.push({ word }); word = null; };
  while (i < text.length) {
    const c = text[i];
    if (c === "'") {
      const j = text.indexOf("'", i + 1);
      if (j < 0) throw new Error('Syntax error: Unterminated quoted string');
      word = (word || '') + text.slice(i + 1, j); i = j + 1;
    } else if (c === '"') {
      let s = ''; i++;
      while (i < text.length && text[i] !== '"') {
        if (text[i] === '\\' && '"\\$`\n'.includes(text[i + 1])) i++;
        s += text[i++];
      }
      if (i >= text.length) throw new Error('Syntax error: Unterminated quoted string');
      word = (word || '') + s; i++;
    } else if (c === '\\') {
      if (text[i + 1] !== '\n') word = (word || '') + (text[i + 1] || '');
      i += 2;
    } else if (c === ';' || c === '|' || c === '\n') {
      flush(); tokens.push({ op: c === '\n' ? ';' : c }); i++;
    } else if (c === '>') {
      flush();
      if (text[i + 1] === '>') { tokens.push({ op: '>>' }); i += 2; } else { tokens.push({ op: '>' }); i++; }
    } else if (c === ' ' || c === '\t' || c === '\r') {
      flush(); i++;
    } else {
      word = (word || '') + c; i++;
    }
  }
  flush();
  return tokens;
}

// Splits tokens on an operator.
function split(tokens, op) {
  const parts = [[]];
  for (const t of tokens) if (t.op === op) parts.push([]); else parts[parts.length - 1].push(t);
  return parts;
}

// One simple command: argv and an optional redirection of its output.
function parseCommand(tokens) {
  const argv = [];
  let redirect = null;
  for (let i = 0; i < tokens.length; i++) {
    const t = tokens[i];
    if (t.op === '>' || t.op === '>>') {
      const target = tokens[++i];
      if (!target || target.word === undefined) throw new Error('Syntax error: newline unexpected');
      redirect = { file: target.word, append: t.op === '>>' };
    } else {
      argv.push(t.word);
    }
  }
  return { argv, redirect };
}

async function runCommand(app, cmd, input, pipeline) {
  const [name, ...args] = cmd.argv;
  let program = Object.hasOwn(PROGRAMS, name) ? PROGRAMS[name] : null;
  // programs named by path must be installed in the appliance's file system
  if (name.includes('/') && !exists(app, name)) program = null;
  if (!program) return fail('sh: 1: ' + name + ': not found', 127);
  let r;
  try { r = await program(app, args, input, pipeline); } catch (e) { return fail('sh: 1: ' + e.message, 2); }
  if (cmd.redirect) {
    try { writeFile(app, cmd.redirect.file, r.out, cmd.redirect.append); } catch (e) { return fail('sh: 1: ' + e.message, 2); }
    r = { out: '', err: r.err, code: r.code };
  }
  return r;
}

// Runs a command line like `sh -c`; returns { out, err, code }.
async function run(app, text) {
  let out = '', err = '', code = 0;
  let tokens;
  try { tokens = tokenize(text); } catch (e) { return fail('sh: 1: ' + e.message, 2); }
  for (const statement of split(tokens, ';')) {
    if (!statement.length) continue;
    let cmds;
    try { cmds = split(statement, '|').map(parseCommand); } catch (e) { return { out, err: err + 'sh: 1: ' + e.message + '\n', code: 2 }; }
    if (cmds.some(c => !c.argv.length)) return { out, err: err + 'sh: 1: Syntax error: "|" unexpected\n', code: 2 };
    const pipeline = cmds.map(c => c.argv.join(' '));
    let input = '';
    for (const cmd of cmds) {
      const r = await runCommand(app, cmd, input, pipeline);
      input = r.out; err += r.err; code = r.code;
    }
    out += input;
  }
  return { out, err, code };
}

// ---------- appliances, addresses and SSH ----------

function makeAppliance(name, files) {
  const dir = path.join(lab.stateDir, 'appliances', name.replace(/[^A-Za-z0-9._-]/g, '_').replace(/^\.+$/, '_'));
  const app = { name, dir, ip: '', server: null, clients: new Set(), timers: new Set() };
  const base = {
    'etc/hostname': 'nda-appliance\n',
    'proc/sys/kernel/hostname': 'nda-appliance\n',
    'opt/nda/scripts/change-network-settings': '#!/bin/sh\n# appliance program (run by the lab)\n',
    'opt/nda/scripts/change-proxy-settings': '#!/bin/sh\n# appliance program (run by the lab)\n',
    'usr/sbin/netplan': '#!/bin/sh\n# appliance program (run by the lab)\n',
    'root/.profile': '',
  };
  fs.mkdirSync(path.join(dir, 'opt/nda/tmp'), { recursive: true });
  for (const [p, content] of Object.entries({ ...base, ...(files || {}) })) {
    fs.mkdirSync(path.dirname(hostPath(app, '/' + p)), { recursive: true });
    fs.writeFileSync(hostPath(app, '/' + p), content);
  }
  appliances.set(name, app);
  return app;
}

function sshServer(app) {
  return new ssh2.Server({ hostKeys: [hostKey] }, client => {
    app.clients.add(client);
    client.on('close', () => app.clients.delete(client));
    client.on('error', () => {});
    client.on('authentication', ctx => {
      if (ctx.method === 'password' && ctx.username === 'root' && PASSWORDS.has(ctx.password)) ctx.accept();
      else ctx.reject(['password']);
    });
    client.on('ready', () => {
      client.on('session', accept => {
        const session = accept();
        session.on('exec', async (accept, reject, info) => {
          const stream = accept();
          const r = await run(app, info.command);
          if (r.out) stream.write(r.out);
          if (r.err) stream.stderr.write(r.err);
          stream.exit(r.code);
          stream.end();
        });
      });
    });
  });
}

function listen(server, ip) {
  return new Promise((resolve, reject) => {
    server.once('error', reject);
    server.listen(22, ip, () => { server.removeListener('error', reject); resolve(); });
  });
}

// Gives the appliance the address ip: SSH listens there, the old listener is closed.
async function move(app, ip) {
  if (!isIPv4(ip) || !ip.startsWith('127.')) throw new Error('address ' + ip + ' is not a loopback address (the lab uses 127.0.0.0/8 only)');
  if (app.server && app.ip === ip) return;
  const server = sshServer(app);
  await listen(server, ip);
  if (app.server) app.server.close();
  app.server = server;
  app.ip = ip;
}

function stopAll() {
  for (const app of appliances.values()) {
    for (const t of app.timers) clearTimeout(t);
    for (const c of app.clients) c.end();
    if (app.server) app.server.close();
    app.server = null;
    app.ip = '';
  }
  appliances.clear();
}

async function reset(labArg, opts) {
  lab = labArg;
  stopAll();
  fs.rmSync(path.join(lab.stateDir, 'appliances'), { recursive: true, force: true });
  const file = (opts && opts.appliances) || path.join(lab.dir, 'appliances.json');
  for (const a of JSON.parse(fs.readFileSync(file, 'utf8')).appliances) {
    const app = makeAppliance(a.name, a.files);
    if (a.ip) await move(app, a.ip);
  }
}

async function start(labArg) {
  lab = labArg;
  const keyFile = path.join(lab.stateDir, 'ssh_host_rsa_key');
  if (!fs.existsSync(keyFile)) execFileSync('openssl', ['genrsa', '-traditional', '-out', keyFile, '2048'], { stdio: 'ignore' });
  hostKey = fs.readFileSync(keyFile);
  await reset(lab, {});
}

async function boot(name, ip) {
  const app = appliances.get(name) || makeAppliance(name);
  await move(app, ip);
}

function ipOf(name) {
  const app = appliances.get(name);
  return app && app.server ? app.ip : '';
}

function running(name) {
  const app = appliances.get(name);
  if (!app || !app.server) throw new Error('The guest operations agent of VM ' + name + ' could not be contacted (the VM is not running).');
  return app;
}

// Invoke-VMScript: runs the script text in the guest and answers its output (stdout, then stderr).
async function runScript(name, text) {
  const r = await run(running(name), text);
  return r.out + r.err + (r.code && !r.err ? 'exit code ' + r.code + '\n' : '');
}

// Copy-VMFile: puts a file into a folder of the guest.
async function copyFile(name, destDir, fileName, content) {
  const app = running(name);
  const dir = hostPath(app, destDir);
  if (!fs.existsSync(dir) || !fs.statSync(dir).isDirectory()) throw new Error("The guest folder '" + destDir + "' does not exist.");
  writeFile(app, path.posix.join(guestPath(destDir), path.posix.basename(fileName)), content);
}

module.exports = { start, reset, boot, ipOf, runScript, copyFile, stop: stopAll, run };
